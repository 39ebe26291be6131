/*
 * MonoBehaviour with no members or behaviour of its own.
 */
using GameScene.GameControlling;
using UnityEngine;

namespace GameScene.GameAlleviation
{
    public class AlleviationManager : MonoBehaviour
    {
    }
}
