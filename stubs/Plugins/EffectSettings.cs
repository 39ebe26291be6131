// Stand-in for the effects pack's EffectSettings: a collision handed to it is raised to its listeners and printed.
using System;
using UnityEngine;

public class CollisionInfo
{
}

public class EffectSettings : MonoBehaviour
{
    public event EventHandler<CollisionInfo> CollisionEnter;

    public void OnCollisionHandler(CollisionInfo info)
    {
        if (CollisionEnter != null)
            CollisionEnter(this, info);
        Debug.Log("EffectSettings: collision raised on " + gameObject.name);
    }
}
