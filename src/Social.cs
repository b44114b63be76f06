/*
 * Shares to Twitter, LINE or a native share sheet, with the path chosen by the type field. Start
 * sets type to All, so by default OnSNS takes a screenshot, fetches share text from the server,
 * and passes both to SocialConnector.Share. The Twitter and LINE paths fetch text from the server,
 * and SuccessFull then URL-escapes it into that service's link and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Social : MonoBehaviour {

	public enum SNSType { 
		Twitter,
		LINE,
		FaceBook,
		All,
	};

	public struct URL{
		public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE = "http://line.me/R/msg/text/?{0}";
		public const string FaceBook = "";
	};

	public SNSType type;
	public int field;

	/*--------------------------------
	◆シェア関数
	--------------------------------*/
	private void Start () {
		Init();
	}

	private void Init () {
		type = SNSType.All;
	}

	private IEnumerator IGetText(string downloadurl, int field){

		var form = new WWWForm();
		// Sends the field number as form field com. The public Twitter and LINE overloads pass
		// their argument; the private ones pass 0.
		form.AddField("com", field);

		using(var www = new WWW(downloadurl, form)){
			yield return www;
			try {
				if (www.isDone && string.IsNullOrEmpty(www.error)) {
					// SuccessFull reads type to choose the link, so type must already name the
					// service when the reply arrives.
					SuccessFull (www.text);
				} else {
					Debug.Log (www.error);
					yield break;
				}
			} catch (Exception e) {
				Debug.LogError(e.Message);
				yield break;
			}

		}
	}

	public void OnSNS () {
		// The exclusion flag is set only when ads are enabled.
		if (AdInterstitial.IsAd == true) {
			AdInterstitial.IsExclusion = true;
		}
		switch (type) {
		case SNSType.Twitter:
			Twitter();
			break;
		case SNSType.LINE:
			LINE();
			break;
		case SNSType.FaceBook:
			FaceBook();
			break;
		case SNSType.All:
			Share ();
			break;
		default:
			break;
		}
	}

	private void Twitter () {
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");
		StartCoroutine (IGetText (url, 0));
	}

	/// <summary>
	/// Sets type before the request so SuccessFull builds a Twitter link. The private overload
	/// depends on type already being Twitter, as OnSNS ensures.
	/// </summary>
	public void Twitter (int field) {
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");
		type = SNSType.Twitter;
		StartCoroutine (IGetText (url, field));
	}

	private void LINE () {
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "line/str.php");
		StartCoroutine (IGetText (url, 0));
	}

	public void LINE (int field) {
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "line/str.php");
		type = SNSType.LINE;
		StartCoroutine(IGetText(url, field));
	}

	private void FaceBook () {
		if (!String.IsNullOrEmpty (URL.FaceBook)) {
			Application.OpenURL (URL.FaceBook);
		}
	}

	private void SuccessFull (string download_text) {
		string post = string.Empty;
		if (type == SNSType.Twitter) {
			post = string.Format (URL.Twitter, WWW.EscapeURL (download_text));
		}else if(type == SNSType.LINE) {
			post = string.Format (URL.LINE, WWW.EscapeURL (download_text));
		}

		Application.OpenURL (post);
	}

	private void Share () {
		StartCoroutine(IShareText());
	}

	private void ShareInField () {
		StartCoroutine(IShareText());
	}

	private IEnumerator IShareText(int field = 0){
		// Saves at height 480 to SSFolderPath itself. GetPath leaves a full path unchanged, so
		// this is the same file handed to SocialConnector.Share below.
		yield return StartCoroutine(ScreenShot.ITakeScreenShot(ScreenShot.SSFolderPath, 480));

		var form = new WWWForm();
		form.AddField("com", field);

		var texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");
		using (var www = new WWW(texturl, form)) {
			yield return www;
			try {
				if (www.isDone && string.IsNullOrEmpty(www.error)) {
					Debug.Log("www.text----------->" + www.text);
					// An empty reply falls back to a fixed default text.
					SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "拡散！" : www.text, string.Empty, ScreenShot.SSFolderPath);
				} else {
					Debug.Log(www.error);
					yield break;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				yield break;
			}

		}
	}
}
