/*
 * Restores timeScale to 1, which pausing sets to 0, then loads build-index scene 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameScene.UI.PauseMenu
{
    public class ButtonHome : MonoBehaviour
    {
        public void OnClick()
        {
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync(1);
        }
    }
}
