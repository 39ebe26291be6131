/*
 * Builds the level icons once on Awake and connects them to the selection rim and to a handler
 * that makes a selected open level current. Display refreshes each icon's state from OpenedLevel,
 * animates the newest opened level and selects the current level without starting it.
 */
using System.Linq;
using GameScene.ColorsObject;
using GameScene.UI.StartMenu;
using System.Collections.Generic;
using GameScene.GameControlling;
using UnityEngine;

namespace GameScene.UI.LevelSelection
{
    public class LevelsMenu : MonoBehaviour
    {
        public LevelsMenuPreparer MenuPreparer;
        public SelectionDisplayer Rim;
        public ButtonPlay ButtonPlay;

        private List<LevelIcon> _levelIcons;

        void Awake()
        {
            List<GameObject> icons = MenuPreparer.Prepare();
            _levelIcons = icons.Select(x => x.GetComponent<LevelIcon>()).ToList();
            Rim.Init(_levelIcons);
            for (int i = 0; i < _levelIcons.Count; i++)
            {
                _levelIcons[i].Selected += delegate(LevelIcon levelIcon)
                {
                    // Selecting a closed level still moves the rim but leaves CurrentLevel
                    // unchanged.
                    if (levelIcon.Number <= GameControlling.GameCenter.OpenedLevel)
                        GameControlling.GameCenter.CurrentLevel = levelIcon.Number;
                };
            }

        }

        public void Display()
        {
            for (int i = 0; i < _levelIcons.Count; i++)
            {
                _levelIcons[i].Init(i + 1 <= GameControlling.GameCenter.OpenedLevel ? LevelState.Open : LevelState.Close, i + 1, ButtonPlay, i + 1 == GameCenter.OpenedLevel);
            }
            // Levels start at 1 and list positions at 0, so level 5 is _levelIcons[4].
            _levelIcons[GameControlling.GameCenter.CurrentLevel-1].Pressed(false);
        }
    }
}
