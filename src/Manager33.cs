/*
 * Stage 33 controller with a single clear path. When the tracked trigger reports a name containing
 * pSphere1, stage 33 is reported cleared half a second later. The other overrides are empty or
 * forward to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager33 : GameManager
{

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override IEnumerator Start () 
	{		
		yield return StartCoroutine(base.Start());
	}


	protected override void StageUpdate ()
	{
	}
	
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		// 基本クラスのメソッドも使うよ
		base.Gimmic(obj3d, obj2d);
		
		// 使いやすいようにstringに
		string name_3d = string.Empty;
		string name_2d = string.Empty;
		if(obj3d != null)
		{
			name_3d = obj3d.name;
		}
		if(obj2d != null)
		{
			name_2d = obj2d.name;
		}
	}
	
	// 位置情報になった時の処理
	protected override void LocationEvent(int screen_num)
	{
		switch(screen_num)
		{
			case 0:
			break;
		}
	}
	
	///球体がタッチした時の処理
	public override void TapBtnAction(string text_gimmic = "")
	{
		// 渡す親クラスで使うメソッド
		base.TapBtnAction(text_gimmic);
	}
	
	///戻るボタンが押された時の処理
	public override void BackBtnAction()
	{
		// 親クラスで使うメソッド
		base.BackBtnAction();
	}
	
	// 一番最初に呼ばれるメソッド
	public override void StageTalk()
	{
	}
	
	
	public void OnBallEnterEvent(UnityPhysicsTrigger2 trigger)
	{
		// Substring match, unlike stage 24's exact one, so names that contain pSphere1 also count;
		// every match starts its own delayed clear.
		if(trigger.object_name.Contains("pSphere1"))
		{
			StartCoroutine(IClearEvent());
		}
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(33);
	}
}
