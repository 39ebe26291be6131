/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace GameScene.Socials
{
    public class FBManager : MonoBehaviour
    {
    }
} 
