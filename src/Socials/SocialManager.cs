/*
 * Authenticates the local user on Awake and, after a successful sign-in, loads the platform's
 * achievements into Achivements. ShowAchievementsUI opens the platform's own achievement screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameScene.Socials
{
    public class SocialManager : MonoBehaviour
    {
        public IAchievement[] Achivements;

        private void Awake()
        {
            Social.localUser.Authenticate(ProcessAuthentication);
        }

        /// <summary>
        /// Runs as the Authenticate callback; achievements load only when sign-in succeeded.
        /// </summary>
        private void ProcessAuthentication(bool success)
        {
            if (success)
            {
                Debug.Log("Authenticated, checking achievements");
                // Request loaded achievements, and register a callback for processing them
                Social.LoadAchievements(ProcessLoadedAchievements);
            }
            else
                Debug.Log("Failed to authenticate");
        }

        void ProcessLoadedAchievements(IAchievement[] achievements)
        {
            // An empty result leaves Achivements unchanged.
            if (achievements.Length == 0)
                Debug.Log("Error: no achievements found");
            else
                Achivements = achievements;
        }

        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }
    }
}
