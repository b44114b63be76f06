/*
 * Keeps the point total in PlayerPrefs under "Point" and mirrors it on point_label. Change is the
 * path for every adjustment, and Reset sets the total to zero. Hint and answer purchases spend
 * "use_point" (default 3) once per stage each. InitSetting registers ad callbacks that add
 * "add_point" (default 15) when a video finishes or is skipped.
 */
using UnityEngine;

public class PointManager : MonoBehaviour
{
	public UILabel point_label;

	public void InitSetting()
		{
			Debug.Log("chi-no");
			MovieAdCheck();
			MovieAdSkip();
			point_label.text = string.Empty + PlayerPrefs.GetInt("Point", 0);
		}

	//数値変更の時に呼び出す
	/// <summary>
	/// ポイント計算を行う（それ以外は変わらないが、マイナスは注意）
	/// </summary>
	/// <param name="val">Value.</param>
	public void Change(int val)
		{
			int _point = PlayerPrefs.GetInt("Point", 0);
			_point = _point + val;
			PlayerPrefs.SetInt("Point", _point);
			point_label.text = string.Empty + _point;
		}
	//ポイントリセット　初回起動など
	public void Reset()
		{
			PlayerPrefs.SetInt("Point", 0);
			point_label.text = string.Empty + 0;
		}
	//ポイント消費で実行
	public void Hint01_Point()
		{
			string _hint = PlayerPrefs.GetString("Hint_St" + GameManager.stage_num, "off");

			// Once a stage's flag is "on" it is never charged again. If there are too few points,
			// nothing changes and the flag stays "off".
			if(_hint != "on") {
				int _value = PlayerPrefs.GetInt("use_point", 3);
				if(PlayerPrefs.GetInt("Point", 0) >= _value) {
					Change(_value * -1);
					PlayerPrefs.SetString("Hint_St" + GameManager.stage_num, "on");
				}
			}
		}
	public void Answer_Point()
		{
			string _hint = PlayerPrefs.GetString("Answer_St" + GameManager.stage_num, "off");

			if(_hint != "on") {
				int _value = PlayerPrefs.GetInt("use_point", 3);
				if(PlayerPrefs.GetInt("Point", 0) >= _value) {
					Change(_value * -1);
					PlayerPrefs.SetString("Answer_St" + GameManager.stage_num, "on");
				}
			}
		}
	/// <summary>
	/// 動画広告を表示する
	/// </summary>
	public void MovieAds()
		{
			Singleton<AdInterstitial>.Instance.UnityAdsShow();
			// IsExclusion stays true while the video plays and is cleared in both the finished and
			// skipped callbacks.
			AdInterstitial.IsExclusion = true;
		}
	/// <summary>
	/// 動画視聴終了後の演出 フィードバック
	/// </summary>
	public void MovieAdCheck() { UnityAdsUtility.SetUnityAdsEventFinished(UnityAdsEventFinished);
	}

	private void UnityAdsEventFinished()
		{
			int _add_value = PlayerPrefs.GetInt("add_point", 15);		// 再生した時に送る量
			Change(_add_value);
			AdInterstitial.IsExclusion = false;
		}

	/// <summary>
	/// 動画スキップ時の処理を登録する
	/// </summary>
	public void MovieAdSkip()
		{
			UnityAdsUtility.SetUnityAdsEventSkipped(UnityAdsEventSkipped);
		}
	private void UnityAdsEventSkipped()
		{
			// A skipped video pays the same amount as a finished one.
			int _add_value = PlayerPrefs.GetInt("add_point", 15);
			Change(_add_value);
			AdInterstitial.IsExclusion = false;
		}
}
