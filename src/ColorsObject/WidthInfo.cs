/*
 * Component that only stores a width, default 5.
 */
using UnityEngine;

namespace GameScene.ColorsObject
{
    public class WidthInfo : MonoBehaviour
    {
        public float Width = 5;
    }
}
