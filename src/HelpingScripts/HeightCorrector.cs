/*
 * Raises its object by AddHeight on every Correct call, and the calls add up.
 */
using UnityEngine;

namespace GameScene.HelpingScripts
{
    public class HeightCorrector : MonoBehaviour
    {
        public float AddHeight;

        public void Correct()
        {
            transform.position += new Vector3(0, AddHeight, 0);
        }
    }
} 
