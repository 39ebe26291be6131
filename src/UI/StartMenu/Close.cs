/*
 * Activates every TurnOnObjects entry, then deactivates every TurnOffObjects entry; the virtual
 * OnClick lets subclasses delay this, and an object listed in both ends up inactive.
 */
using UnityEngine;

namespace GameScene.UI.StartMenu
{
    public class Close : MonoBehaviour
    {
        public GameObject[] TurnOnObjects;
        public GameObject[] TurnOffObjects;

        public virtual void OnClick()
        {
            TurnOnNeededObjects();
            TurnOffNeededObjects();
        }

        protected void TurnOnNeededObjects()
        {
            // Empty arrays do nothing; a null entry throws.
            for (int i = 0; i < TurnOnObjects.Length; i++)
            {
                TurnOnObjects[i].SetActive(true);
            }
        }

        protected void TurnOffNeededObjects()
        {
            for (int i = 0; i < TurnOffObjects.Length; i++)
            {
                TurnOffObjects[i].SetActive(false);
            }
        }
    }
}
