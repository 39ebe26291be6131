/*
 * Shows a level number as 3D digit prefabs, plays a Show animation, then calls back after a delay
 * taken from the animation length. Init must run before DispayLevel, since it fetches the
 * Animator. Each display destroys the previous number's objects before building the new one;
 * numbers under ten use one prefab, and larger numbers are split into digits laid out side by side
 * around PointForNumber.
 */
using System;
using System.Collections.Generic;
using GameScene.HelpOptimization;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class LevelNumberDisplay : MonoBehaviour
    {
        /// <summary>
        /// Prefabs indexed by digit, so index n must show the digit n.
        /// </summary>
        public GameObject[] Numbers3D;
        /// <summary>
        /// Horizontal distance in world units between the centres of adjacent digits.
        /// </summary>
        public float NumberSpace = 0.7f;
        public Transform PointForNumber;

        private Animator _animator;
        private GameObject _number3D;

        public void Init()
        {
            _animator = GetComponent<Animator>();
            transform.GetChild(0).gameObject.SetActive(true);
        }

        public void DispayLevel(int number, Action callback)
        {
            PrepareNumber(number);
            _animator.SetTrigger("Show");
            // The wait is a float, so Run's seconds overload is chosen: twice the first clip's
            // length, e.g. a 0.8-second clip gives 1.6 seconds.
            var waiting = 2 * _animator.runtimeAnimatorController.animationClips[0].length;

            CoroutineSimulator.Singelton.Run(callback, waiting);
        }

        void PrepareNumber(int number)
        {
            if (_number3D != null)
            {
                HidePreviousNumber();
            }

            // Single digits, including 0, come straight from the prefab at that index; GetIntArray
            // would return no digits for 0.
            if (number < 10)
            {
                _number3D = Instantiate(Numbers3D[number]);
                _number3D.transform.parent = transform;
                _number3D.transform.position = PointForNumber.position;
            }
            else
            {
                _number3D = new GameObject("Number");
                _number3D.transform.parent = transform;

                var nums = GetIntArray(number);
                var trans = new Transform[nums.Length];
                for (int i = 0; i < nums.Length; i++)
                {
                    trans[i] = Instantiate(Numbers3D[nums[i]]).transform;
                }
                
                // Centres the row on PointForNumber: with three digits and spacing 0.7 the start
                // is 0.7 to the left, so digits sit at -0.7, 0 and +0.7.
                var startPosition = PointForNumber.position - new Vector3((trans.Length - 1) * NumberSpace / 2, 0, 0);
                for (int i = 0; i < trans.Length; i++)
                {
                    trans[i].parent = _number3D.transform;
                    trans[i].position = startPosition + new Vector3(i * NumberSpace, 0, 0);
                }
            }
        }

        void HidePreviousNumber()
        {
            var container = _number3D.transform;

            // Walks backward because clearing a child's parent removes it from the container and
            // shifts later indices; detaching also takes children out of the hierarchy at once,
            // while Destroy only takes effect at the end of the frame.
            for (int i = container.childCount - 1; i >= 0; i--)
            {
                var child = container.GetChild(i);
                child.parent = null;
                Destroy(child.gameObject);
            }

            Destroy(_number3D);
        }

        int[] GetIntArray(int num)
        {
            // Digits come out most significant first: 120 gives {1, 2, 0}, and 0 gives an empty
            // array.
            var listOfInts = new List<int>();
            while (num > 0)
            {
                listOfInts.Add(num % 10);
                num /= 10;
            }
            listOfInts.Reverse();
            return listOfInts.ToArray();
        }
    }
} 
