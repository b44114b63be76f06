/*
 * Stage 30 controller for a watch that docks shut and a ball goal. When the docking trigger
 * reports a name containing DockingTop, DockingAction hides both sticks, zeroes the rotations of
 * the two halves and then hides the pull objects. A ball entering polySurface11 clears the stage
 * after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager30 : GameManager
{
	public GameObject watch_top;
	public GameObject watch_bottom;
	public GameObject watch_pull_top;
	public GameObject watch_pull_down;
	public GameObject stick_a;
	public GameObject stick_b;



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
	

	public void OnDocking(UnityPhysicsTrigger2 trigger)
	{
		// Substring match, so any object whose name contains DockingTop triggers it, and each hit
		// starts the sequence again.
		if(trigger.object_name.Contains("DockingTop"))
		{
			StartCoroutine(DockingAction());
		}
	}

	public void OnBallEnter(UnityPhysicsTrigger2 trigger)
	{
		if(trigger.object_name == "polySurface11")
		{
			StartCoroutine(IClearEvent());

		}
	}


	IEnumerator DockingAction()
	{
		stick_a.SetActive(false);
		stick_b.SetActive(false);
		// The tiny waits push each next step to a later frame, so the three groups of changes are
		// applied in separate frames.
		yield return new WaitForSeconds(0.001f);
		watch_top.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		watch_bottom.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		yield return new WaitForSeconds(0.001f);
		watch_pull_top.SetActive(false);
		watch_pull_down.SetActive(false);
	}


	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(30);
	}
}
