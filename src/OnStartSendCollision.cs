/*
 * Finds an EffectSettings near this object and sends it an empty collision on Start and again on
 * each later re-enable.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour
{
	EffectSettings effectSettings;
	bool isInitialized;

	/// <summary>
	/// Searches each ancestor's subtree, moving one level up per call, and stops at the root with
	/// the field left null.
	/// </summary>
	void GetEffectSettingsComponent(Transform tr)
	{
		Transform parent = tr.parent;
		if(parent != null)
		{
			effectSettings = parent.GetComponentInChildren<EffectSettings>();
			if (effectSettings == null)
			{
				GetEffectSettingsComponent(parent.transform);
			}
		}
	}

	void Start()
	{
		GetEffectSettingsComponent(transform);
		effectSettings.OnCollisionHandler(new CollisionInfo());
		isInitialized = true;
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so the flag skips the first enable.
	/// </summary>
	void OnEnable()
	{
		if(isInitialized)
			effectSettings.OnCollisionHandler(new CollisionInfo());
	}
}
