using System.Collections.Generic;
using UnityEngine;

namespace GameScene.ColorsObject{
public class ColorsContainer : MonoBehaviour {

	public static ColorsContainer Instance;
	public List<ColorInfo> Colors;

	void Awake()
	{
		// The newest instance replaces the last, and its OnDestroy clears it so no destroyed
		// container is left behind.
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

}
}
