/*
 * Keeps a running score saved in PlayerPrefs. GameCenter's NextObjectAvailable event hooks every
 * part of each new object. Each hit adds 1 when the bullet colour matches a part not yet coloured
 * and takes 1 otherwise. Every hit also spawns a FlyingScoreDisplay near the part and writes the
 * new total.
 */
using GameScene.ColorsObject;
using GameScene.GameControlling;
using GameScene.WeaponScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.ScoreManaging
{
    public class ScoreCenter : MonoBehaviour
    {
        public FlyingScoreDisplay ScoreDisplay;
        public Canvas Canvas;
        public Text TotalScoreDisplay;

        /// <summary>
        /// Read by GameCenter and LeaderBoardUI when they post the score.
        /// </summary>
        public int _totalScore;
        /// <summary>
        /// World height cap for where flying scores start.
        /// </summary>
        public float MaxHeightScoreStart;

        /// <summary>
        /// Size of each flying score as a percentage of screen height, applied to both width and
        /// height.
        /// </summary>
        public float ScoreDisplaySize = 12;

        private string _saveKey = "totalScore";

        public void Init(GameCenter gameCenter)
        {
            // A missing key reads as 0.
            _totalScore = PlayerPrefs.GetInt(_saveKey);
            TotalScoreDisplay.text = _totalScore.ToString();

            gameCenter.NextObjectAvailable += OnNextObjectAvailable;
        }

        private void OnNextObjectAvailable(ColoringObject colObj)
        {
            for (int i = 0; i < colObj.Parts.Length; i++)
            {
                colObj.Parts[i].Hitted += OnPartHitted;
            }
        }

        void OnPartHitted(ColoringPart part, Bullet bullet)
        {
            // Hitting an already coloured part costs a point even with the right colour.
            var win = part.Color == bullet.Color && part.State == PartState.NonColored;

            DisplayScore(win ? 1 : -1, GetWorldScorePosition(part));
        }

        Vector3 GetWorldScorePosition(ColoringPart part)
        {
            var position = part.transform.position;
            if (position.y > MaxHeightScoreStart)
            {
                return new Vector3(position.x, MaxHeightScoreStart, position.z);
            }

            return position;
        }

        void DisplayScore(int addScore, Vector3 worldPos)
        {
            var scoreDisplay = Instantiate(ScoreDisplay);
            scoreDisplay.Init(Canvas);
            // Example: on a 1920-pixel screen with size 12, the display is 230.4 pixels square.
            scoreDisplay.GetComponent<RectTransform>().sizeDelta = new Vector2((Screen.height/100f) * ScoreDisplaySize, (Screen.height/100f) * ScoreDisplaySize);
            scoreDisplay.Show(addScore, worldPos);
            _totalScore += addScore;
            // The total never goes below zero, so a miss at 0 leaves it at 0.
            if (_totalScore < 0) _totalScore = 0;
            TotalScoreDisplay.text = _totalScore.ToString();

            PlayerPrefs.SetInt(_saveKey, _totalScore);
        }

        public void Show()
        {
            TotalScoreDisplay.enabled = true;
        }

        public void Hide()
        {
            TotalScoreDisplay.enabled = false;
        }

    }
} 
