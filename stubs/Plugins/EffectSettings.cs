// Stand-in for the effects pack's EffectSettings: a collision handed to it is printed.
using UnityEngine;

public class CollisionInfo
{
}

public class EffectSettings : MonoBehaviour
{
    public void OnCollisionHandler(CollisionInfo info)
    {
        Debug.Log("EffectSettings: collision raised on " + gameObject.name);
    }
}
