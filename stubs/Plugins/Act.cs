// Stand-in for the studio's in-house act promotion (ActPackage, ActTransmission): shows nothing, sends nothing, logs.
using System.Collections;
using UnityEngine;

public class ActPackage : MonoBehaviour
{
	public bool EnableDisplay() { return PlayerPrefs.GetString("actbannershow", "false") == "true"; }

	public void LoadUniWebView() { Debug.Log("ActPackage: LoadUniWebView"); }

	public void Close() { Debug.Log("ActPackage: Close"); }
}

namespace ActTransmission
{
	public class PostData
	{
	}

	public static class DataTransmission
	{
		public static IEnumerator LogToServer(bool negotiations, PostData[] actions)
		{
			Debug.Log("ActTransmission: LogToServer negotiations=" + negotiations + " actions=" + actions.Length);
			yield break;
		}
	}
}
