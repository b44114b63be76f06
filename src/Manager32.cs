/*
 * Stage 32 controller that changes a rolling tween once the microphone is loud enough, and resets
 * or clears on the ball's triggers. StageUpdate polls MicInput until the level first exceeds 28,
 * then sets the tween's target rotation and stops polling. OnBallPress frees the ball, the
 * BallReset trigger freezes it and puts it back at its start position, and the Goal trigger clears
 * the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager32 : GameManager
{
	public GameObject ball_obj;
	Vector3 ball_reset_pos;
	public TweenRotation rolling_tween;
	public MicInput mic;
	/// <summary>
	/// Latched once; the mic is not read again after the threshold has been passed.
	/// </summary>
	bool mic_ok;
	public float mic_volume;




	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override IEnumerator Start () 
	{		
		ball_reset_pos = ball_obj.transform.localPosition;
		yield return StartCoroutine(base.Start());
	}


	protected override void StageUpdate ()
	{
		if(!mic_ok)
		{
			mic_volume = mic.GetLoudness();
			if(mic_volume > 28f)
			{
				mic_ok = true;
				// Only the tween's end value is changed here; the tween is not restarted by this
				// class.
				rolling_tween.to = new Vector3(-360f, 0f, 0f);
			}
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




	public void OnBallPress()
	{
		ball_obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}

	public void OnBallEnter(UnityPhysicsTrigger2 trigger)
	{
		if(trigger.object_name == "BallReset")
		{
			// Freezing all position and rotation axes before moving the ball keeps physics from
			// carrying it off the reset spot until OnBallPress clears the constraints.
			ball_obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			ball_obj.transform.localPosition = ball_reset_pos;
		}
		if(trigger.object_name == "Goal")
		{
			StartCoroutine(IClearEvent());
		}
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(32);
	}
}
