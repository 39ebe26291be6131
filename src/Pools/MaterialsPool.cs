/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace GameScene.Pools
{
    public class MaterialsPool : MonoBehaviour
    {
    }
} 
