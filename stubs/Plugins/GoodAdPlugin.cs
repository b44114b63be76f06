// Stand-in for the GoodAd native-plugin bridge (GoodAdPlugin): shows nothing, logs.
using UnityEngine;

public static class GoodAdPlugin
{
	public static void Init(GameObject callbackObject) { Debug.Log("GoodAd: Init " + callbackObject.name); }

	public static void GoodAdShow() { Debug.Log("GoodAd: Show"); }
}
