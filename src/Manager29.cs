/*
 * Stage 29 controller that moves four balls by the device accelerometer and clears when the bucket
 * counts come out right. Enter and exit triggers on objects named Bucket adjust main_ball and
 * dummy_ball. StageUpdate checks the counts each frame and fires the delayed clear once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager29 : GameManager
{
	public GameObject ball01;
	public GameObject ball02;
	public GameObject ball03;
	public GameObject ball04;
	int main_ball;
	int dummy_ball = 2;
	/// <summary>
	/// Latches the clear so that IClearEvent starts only once.
	/// </summary>
	bool isclear = false;
	float acex, acey, acez;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override IEnumerator Start () 
	{		
		yield return StartCoroutine(base.Start());
		// These counts are set after base setup, and clearing needs main_ball at 1 and dummy_ball
		// at 0. Example: three dummy exits take 3 down to 0, while a main-ball exit followed by a
		// re-entry leaves main_ball at 1.
		dummy_ball = 3;
		main_ball = 1;
	}


	protected override void StageUpdate ()
	{
		// Each axis of the acceleration is scaled by 3 and written straight into every ball's
		// velocity each frame, replacing whatever velocity physics gave them.
		acex = Input.acceleration.x;
		acey = Input.acceleration.y;
		acez = Input.acceleration.z;

		ball01.GetComponent<Rigidbody>().velocity = new Vector3(acex * 3f, acey * 3f, acez * 3f);
		ball02.GetComponent<Rigidbody>().velocity = new Vector3(acex * 3f, acey * 3f, acez * 3f);
		ball03.GetComponent<Rigidbody>().velocity = new Vector3(acex * 3f, acey * 3f, acez * 3f);
		ball04.GetComponent<Rigidbody>().velocity = new Vector3(acex * 3f, acey * 3f, acez * 3f);
		
		if(main_ball == 1 && dummy_ball == 0 && !isclear)
		{
			isclear = true;
			StartCoroutine(IClearEvent());
		}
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




	public void OnDummyBallEnter(UnityPhysicsTrigger2 trigger)
	{
		if(trigger.object_name == "Bucket")
		{
			dummy_ball++;
		}
	}


	public void OnDummyBallExit(UnityPhysicsTrigger2 trigger)
	{
		// Counts rise on enter and fall on exit, so the totals depend on these events arriving in
		// pairs.
		if(trigger.object_name == "Bucket")
		{
			dummy_ball--;
		}
	}


	public void OnBallEnter(UnityPhysicsTrigger2 trigger)
	{
		if(trigger.object_name == "Bucket")
		{
			main_ball++;
		}
	}


	public void OnBallExit(UnityPhysicsTrigger2 trigger)
	{
		if(trigger.object_name == "Bucket")
		{
			main_ball--;
		}
	}








	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(29);
	}
}
