/*
 * Down arrow spawns the selected effect prefab at (0, 1, 0) at three times its prefab scale, and
 * Left and Right arrows step the selection, clamped to the array bounds.
 */
using UnityEngine;

namespace GameScene.HelpingScripts
{
    public class EffectInstantiator : MonoBehaviour
    {
        public GameObject[] Effects;
        public int CurrentEffect;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                MakeEffect(Vector3.up);
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (CurrentEffect > 0) CurrentEffect--;
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (CurrentEffect < Effects.Length - 1) CurrentEffect++;
            }
        }

        public void MakeEffect(Vector3 position)
        {
            var effect = Instantiate(Effects[CurrentEffect]);
            effect.transform.position = position;

            // Multiplies the instance's own scale, so a prefab at (1,1,1) ends at (3,3,3).
            effect.transform.localScale *= 3f;
        }
    }
} 
