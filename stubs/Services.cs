// Stand-ins for what the game calls outside itself: the maker's Singleton helper (a small working
// replacement), its more-games panel and rating page, the ad service and the analytics service (plain
// stand-ins that print what would happen; no panel, page or ad is shown and nothing is sent).
using UnityEngine;

namespace WelbeVel.Common
{
	/// <summary>The T in the scene, or a new one on a GameObject of its own.</summary>
	public static class Singleton<T> where T : MonoBehaviour, new()
	{
		public static T Instance
		{
			get
			{
				T found = Object.FindObjectOfType<T>();
				return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
			}
		}
	}

	public class MoreGamesManager : MonoBehaviour
	{
		public void Show() { Debug.Log("more games: the maker's more-games panel would open"); }
	}
}

namespace WelbeVel.Rateme
{
	public class RatemeHandler : MonoBehaviour
	{
		public void ShowNow() { Debug.Log("rate: the store's rating page would open"); }
	}
}

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler();
	public void LoadAd() { Debug.Log("ad: an interstitial was asked for; none is shown"); }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public static GoogleAnalyticsV4 instance;

	void Awake() { instance = this; }

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
