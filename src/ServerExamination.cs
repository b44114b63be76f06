/*
 * Checks that the game server answers and settles BaseURL, the root address other classes build
 * request URLs from. The static constructor creates a GameObject kept across scene loads and adds
 * this component to it, so static callers can run coroutines on it. The check requests an init
 * page and waits up to five seconds. On a timeout, an error or an exception, it clears IsDone and
 * switches BaseURL to a fallback host.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ServerExamination : MonoBehaviour {
	private static readonly ServerExamination mMonoBehaviour;

	public static bool IsDone { get; private set; }
	public static bool IsTimeout { get; private set; }

	public static string BaseURL { get; private set; }

	static ServerExamination()
	{
		var go = new GameObject("ServerExamination");
		mMonoBehaviour = go.AddComponent<ServerExamination>();
		DontDestroyOnLoad(go);
		if(string.IsNullOrEmpty(BaseURL)) BaseURL = StringBuild("http://game-server.example/", "move", "/");
	}

	public static IEnumerator IRequestWWW()
	{
		// Returns the instance coroutine; the caller must start it with StartCoroutine for it to
		// run.
		return mMonoBehaviour._IRequestWWW();
	}

	private IEnumerator _IRequestWWW()
	{
		string xmlurl = string.Empty;

		xmlurl = "init_and.php";

		var url = StringBuild(BaseURL, xmlurl, "?version=", "103");
		using (WWW www = new WWW(url)) {

			//タイムアウトを監視するコルーチン
			IEnumerator timeout = ResponceCheckForTimeOutWWW(www, 5f);
			// Waits on the timeout coroutine rather than on www, so a stalled request ends after
			// about five seconds instead of blocking.
			yield return StartCoroutine(timeout);

			try {
				// The check passes only when the request finished within the timeout and reported
				// no error.
				if (www.isDone && IsTimeout == false) {
					if (string.IsNullOrEmpty (www.error)) {
						IsDone = true;
					} else {
						RequestWWWFaild ();
						string err = StringBuild("エラーが発生しました。\n", "http://203.0.113.10/", "に切り替えます。\n", www.error);
						Debug.LogWarning (err);
					}
				} else {
					RequestWWWFaild ();
					string err = StringBuild("通信がタイムアウトしました\n", "http://203.0.113.10/", "に切り替えます。");
					Debug.LogWarning (err);
				}
			} catch (Exception e) {
				RequestWWWFaild ();
				string err = StringBuild("サーバーと通信できません、ファイルの確認をして下さい。\n", e.Message);
				Debug.LogError (err);
			}
		}

		yield return null;
	}

	/// <summary>
	/// タイムアウト時間を監視するコルーチン
	/// </summary>
	private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
	{
		//文字列表示以外の時は、コネクション接続時間なので、最大timeout秒間待つが進捗はみない
		float requestTime = Time.time;
		IsTimeout = false;

		// Time.time is scaled game time, so a changed timeScale stretches or shrinks the timeout.
		while (!www.isDone) {

			//下記条件でタイムアウト
			if ((Time.time - requestTime) < timeout) {
				// timeoutの間は、進捗確認してすぐにループを抜け出す
				yield return null;
			} else {
				IsTimeout = true;
				break;
			}
		}
		yield return null;
	}

	private void RequestWWWFaild()
	{
		IsDone = false;
		// The fallback keeps the same "move" path, so later requests change only the host.
		BaseURL = StringBuild("http://203.0.113.10/", "move", "/");
	}

	private static string StringBuild(params object[] objects)
	{
		var b = new System.Text.StringBuilder();
		for(int i = 0; i < objects.Length; ++i){
			b.Append(objects[i]);
		}
		return b.ToString();
	}
}
