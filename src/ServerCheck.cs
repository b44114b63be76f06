/*
 * Runs the startup checks when the scene starts, then fades to the Title scene. A spinner shows
 * while the steps run in order, each one finishing before the next: server reachability, the
 * install check, then a log post with no actions.
 */
using UnityEngine;
using System.Collections;
using ActTransmission;

public class ServerCheck : MonoBehaviour {

	private IEnumerator Start () {
		// Written before the checks run, so the flag is set whatever they report.
		PlayerPrefs.SetString("passing_servercheck", "yes");
		yield return StartCoroutine(ICheck());
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25f));
	}

	private IEnumerator ICheck () {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();

		yield return StartCoroutine(ServerExamination.IRequestWWW());
		Debug.Log("サーバーとの通信チェック-----終了");

		yield return StartCoroutine(InstallCheck.IEexecution());
		Debug.Log("インストールチェック-----終了");

		yield return StartCoroutine(DataTransmission.LogToServer(negotiations : false, actions: new PostData[0]));
		Debug.Log("DBに登録-----終了");

		Handheld.StopActivityIndicator();

		yield return null;
	}
}
