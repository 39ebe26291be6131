/*
 * Shows the platform's achievements screen through Unity's Social API.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameScene.UI.StartMenu
{
    public class AchivementButton : MonoBehaviour
    {
        public void ShowAchivements()
        {
            Social.ShowAchievementsUI();
        }
    }
}
