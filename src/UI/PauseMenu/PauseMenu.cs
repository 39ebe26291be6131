/*
 * Freezes play while active: enabling sets timeScale to 0 and disables the PlayerControl found in
 * Awake; disabling restores timeScale 1 and re-enables it.
 */
using UnityEngine;
using GameScene.GameControlling;

namespace GameScene.UI.PauseMenu
{
    public class PauseMenu : MonoBehaviour
    {
        private PlayerControl _playerControl;

        private void Awake()
        {
            _playerControl = FindObjectOfType<PlayerControl>();
        }

        private void OnEnable()
        {
            Time.timeScale = 0;
            _playerControl.enabled = false;
        }

        private void OnDisable()
        {
            Time.timeScale = 1;
            // Skipped when the PlayerControl is already destroyed, as during scene teardown.
            if (_playerControl != null)
            {
                _playerControl.enabled = true;
            }
        }
    }
}
