/*
 * Sets GameCenter.OpenedLevel to the number of objects in ColoringObjectPool and turns its Image
 * green. This happens once at Start and again whenever a press held in the top-left corner lasts
 * ActivationTime seconds. Enable decides only whether Update runs; the Start call happens either
 * way.
 */
using GameScene.ColorsObject;
using GameScene.GameControlling;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.HelpingScripts
{
    public class Chit : MonoBehaviour
    {
        public bool Enable = true;
        public float ActivationTime = 0.5f;
        public static bool ChitActivated = false;
        
        private bool _check;
        private float _timer;
        
        private Image _image;

        private void Start()
        {
            enabled = Enable;
            _image = GetComponent<Image>();
            Activate();
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0) && IsTargetAreaPressed())
            {
                _check = true;
                _timer = 0;
            }
            if (Input.GetMouseButtonUp(0))
            {
                _check = false;
            }

            // The timer grows only while a press that began in the corner is held; releasing stops
            // it, and a new corner press restarts it from zero.
            if (_check) {_timer += Time.deltaTime;}

            if (_timer >= ActivationTime)
            {
                _timer = 0;
                _check = false;
                Activate();
                ChitActivated = true;
            }
        }

        private bool IsTargetAreaPressed()
        {
            // The corner is the left eighth of the width and the top fifth of the height: on 1080
            // by 1920, x below 135 and y above 1536.
            var targetArea = Screen.width/8f;
            var ePointZone = Screen.height*0.8f;

            return (Input.mousePosition.x < targetArea && Input.mousePosition.y > ePointZone);
        }

        void Activate()
        {
            GameCenter.OpenedLevel = FindObjectOfType<ColoringObjectPool>().ColoringObjects.Count;
            Debug.Log("Chit activated");
            _image.color = Color.green;
        }
    }
} 
