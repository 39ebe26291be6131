/*
 * Empty marker; TakeScreenShotButton moves the screenshot camera for coloring objects that carry
 * it.
 */
using UnityEngine;

namespace GameScene.UI.IntermedaiteMenu
{
    public class BigObjectTag : MonoBehaviour
    {

    }
}
