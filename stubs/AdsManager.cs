// Plain stand-in for the game's ads (Heyzap and Unity Ads), not the ads: it shows none and only says where one would show.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Says that the Heyzap interstitial would show here.
	/// </summary>
	public static void ShowHeyzapInterstitial()
	{
		System.Console.WriteLine("Ad: Heyzap interstitial would show here");
	}

	/// <summary>
	/// Says that the Unity ad would show here.
	/// </summary>
	public static void Showunity()
	{
		System.Console.WriteLine("Ad: Unity ad would show here");
	}
}
