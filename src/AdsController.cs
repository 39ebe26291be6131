using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Kept across scene loads; a second copy created by a reload destroys itself in Awake.
/// </summary>
public class AdsController : MonoBehaviour
{
	public static AdsController instance = null;

	//This is our singleton class

	void Awake()
	{
		//Check if instance already exists
		if (instance == null)
		{
			//Sets this to not be destroyed when reloading scene
			DontDestroyOnLoad(gameObject);

			//if not, set instance to this
			instance = this;
		}
		
		//If instance already exists and it's not this:
		else if (instance != this)
			
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of an AdsController.
			Destroy(gameObject);    
		
	}

	/// <summary>
	/// Does nothing when no ad is ready; the caller gets no signal.
	/// </summary>
	public void ShowAds()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
