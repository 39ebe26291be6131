/*
 * Pressing S shows the IntermediateMenu and then fires the TakeScreenShotButton click, in that
 * order, each time.
 */
using UnityEngine;
using GameScene.UI.IntermedaiteMenu;

namespace HelpScripts
{
   public class ScreenshotInvoker : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                FindObjectOfType<IntermediateMenu>().Display();
                FindObjectOfType<TakeScreenShotButton>().OnClick();
            }
        }
    }
}
