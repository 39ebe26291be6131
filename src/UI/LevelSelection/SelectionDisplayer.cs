/*
 * Moves the rim onto the selected icon and makes that icon its child. It first returns any icon it
 * already holds to the rim's parent, so it holds at most one icon at a time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.UI.LevelSelection
{
    public class SelectionDisplayer : MonoBehaviour 
    {
        private Transform _tr;

        public void Init(List<LevelIcon> icons)
        {
            _tr = transform;
            for (int i = 0; i < icons.Count; i++)
            {
                icons[i].Selected += delegate(LevelIcon x)
                {
                    RemoveChild();
                    _tr.position = x.transform.position;
                    x.transform.SetParent(_tr);
                }; 
            }
        }

        private void RemoveChild()
        {
            if (_tr.childCount == 0)
                return;
            Transform child = _tr.GetChild(0);
            if (child != null)
                child.SetParent(_tr.parent);
        }
    }
}
