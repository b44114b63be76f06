// Stand-in for the studio's AdManager (banner/rectangle controller); compiled into Game as it derives from src's Singleton<T>.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
	const string Rectangle = "レクタングル";

	// Slots shown now: "上段バナー", "下段バナー", "レクタングル" (an empty rectangle tag means that one).
	public readonly HashSet<string> Shown = new HashSet<string>();

	protected void Awake()
	{
		if (CheckInstance()) DontDestroyOnLoad(gameObject);
	}

	public void BannerShow(string adtag) { Set("Banner", adtag, true); }

	public void BannerHide(string adtag) { Set("Banner", adtag, false); }

	public void RectangleShow(string adtag) { Set("Rectangle", string.IsNullOrEmpty(adtag) ? Rectangle : adtag, true); }

	public void RectangleHide(string adtag) { Set("Rectangle", string.IsNullOrEmpty(adtag) ? Rectangle : adtag, false); }

	public virtual void MoreAppShow() { Debug.Log("AdManager: MoreAppShow"); }

	void Set(string kind, string adtag, bool show)
	{
		Debug.Log("AdManager: " + kind + (show ? "Show " : "Hide ") + adtag);
		if (show) Shown.Add(adtag);
		else Shown.Remove(adtag);
	}
}
