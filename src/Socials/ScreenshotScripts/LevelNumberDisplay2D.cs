/*
 * Builds digit objects that show one less than the current level, centred on NumberPosition.
 * Display turns on the level caption and rebuilds the number, and Hide turns the caption off and
 * destroys the built objects. A single digit is one prefab instance. A larger number gets an empty
 * "Number" parent that holds one instance per digit, spaced NumberSpace apart.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.Socials.ScreenshotScripts
{
    public class LevelNumberDisplay2D : MonoBehaviour
    {
        public GameObject LevelText;
        public Texture[] Numbers;
        public Transform NumberPosition;
        public GameObject NumberPrefab;
        public float NumberSpace;

        private GameObject _number;

        public void Display()
        {
            LevelText.SetActive(true);
            PrepareNumber(GameControlling.GameCenter.CurrentLevel - 1);
        }

        public void Hide()
        {
            LevelText.SetActive(false);
            Destroy(_number);
        }

        private void PrepareNumber(int number)
        {
            // Drops the previous number so that repeated Display calls don't stack digits.
            if(_number != null)
                Destroy(_number);
            if (number < 10)
            {
                _number = Instantiate(NumberPrefab);
                _number.GetComponent<MeshRenderer>().material.mainTexture = Numbers[number];
                _number.transform.parent = transform;
                _number.transform.position = NumberPosition.position;
            }
            else
            {
                _number = new GameObject("Number");
                _number.transform.parent = transform;
                int[] digits = GetIntArray(number);
                Transform[] numbers = new Transform[digits.Length];
                for (int i = 0; i < digits.Length; i++)
                {
                    numbers[i] = Instantiate(NumberPrefab).transform;
                    numbers[i].GetComponent<MeshRenderer>().material.mainTexture = Numbers[digits[i]];
                }
                // Centres the row: with 3 digits and NumberSpace 0.5, the first digit starts 0.5
                // left of NumberPosition, giving x offsets of -0.5, 0 and +0.5.
                Vector3 startPos = NumberPosition.position - new Vector3((numbers.Length-1)*NumberSpace/2, 0, 0);
                for (int i = 0; i < numbers.Length; i++)
                {
                    numbers[i].parent = _number.transform;
                    numbers[i].position = startPos + new Vector3(i*NumberSpace, 0, 0);
                }

            }
        }

        /// <summary>
        /// Splits num into decimal digits, most significant first; e.g. 305 is collected as 5, 0, 3
        /// by mod and divide, then reversed to [3, 0, 5].
        /// </summary>
        private int[] GetIntArray(int num)
        {
            List<int> listOfInts = new List<int>();
            while (num > 0)
            {
                listOfInts.Add(num % 10);
                num = num / 10;
            }
            listOfInts.Reverse();
            return listOfInts.ToArray();
        }
    }
}
