// Stand-in for the Flurry analytics plugin: events are printed with their parameters instead of sent.
using System.Collections.Generic;
using UnityEngine;

namespace KHD
{
    /// <summary>
    /// Instance finds the live T, or creates an object holding one; either is kept across scenes.
    /// </summary>
    public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Object.FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            string text = "Flurry: " + eventName;
            if (parameters != null)
            {
                foreach (KeyValuePair<string, string> pair in parameters)
                {
                    text += " " + pair.Key + "=" + pair.Value;
                }
            }
            Debug.Log(text);
        }
    }
}
