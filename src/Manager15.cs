/*
 * Runs a bowling stage. OnBall launches the ball by enabling Bowlling, and three seconds later
 * replays the pincol tween and switches on its Pin checker. OnMiss cancels that pending step and
 * returns the ball and every pin to the positions recorded in Start. PinOk stops the checker and
 * calls OnClear(15) after 0.8 seconds. The stored ball_finished coroutine is the state shared
 * between OnBall and OnMiss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager15 : GameManager
{
	//3Dオブジェクト制御パートーーーーーーーーーーーーーーーーーー

	/// <summary>ボール</summary>
	public GameObject ball;

	/// <summary>ピンコル</summary>
	public TweenPosition pincol;

	public List< GameObject > pins = new List<GameObject> ();

	private Vector3 ballpos;

	/// <summary>
	/// Start overwrites these entries by index, so the list must already hold at least as many
	/// elements as pins.
	/// </summary>
	public List< Vector3 > pinpos = new List<Vector3> ();

	private int pincnt;

	/// <summary>The pending IBallFinished of the last release; a miss stops it.</summary>
	private IEnumerator ball_finished;

	protected override IEnumerator Start ()
	{
		// The checker stays off until IBallFinished turns it on, so its Update raises no events
		// before a ball is released.
		pincol.GetComponent< Pin >().enabled = false;

		ballpos = ball.transform.localPosition;

		for( int i = 0; i < pins.Count; i++ )
		{
			pinpos[ i ] = pins[ i ].transform.localPosition;
		}

		yield return StartCoroutine (base.Start ());
	}

	public void OnEvent() //（クリア時演出を当たり判定で実装するので設定の変更）
	{
		ball.GetComponent< Collider >().enabled = true;
	}

	#region 各ギミックごとの処理
	protected override void Gimmic( Transform obj3d = null, Transform obj2d = null )
	{
		base.Gimmic( obj3d, obj2d );
		string obj3dName = string.Empty;
		string obj2dName = string.Empty;

		if( obj3d != null )
		{
			obj3dName = obj3d.name;
		}

		if( obj2d != null )
		{
			obj2dName = obj2d.name;
		}
	}
	#endregion

	public void OnBall() //ボールのタッチ（リセットをして、ボールのスクリプトをオン）
	{
		// Bowlling applies first_speed in OnEnable, so the launch happens only when this line
		// changes it from disabled to enabled; OnMiss disables it again so the next call
		// relaunches.
		ball.GetComponent< Bowlling >().enabled = true;
		pincol.GetComponent< Collider >().enabled = true;
		ball_finished = IBallFinished();
		StartCoroutine( ball_finished );
	}

	private IEnumerator IBallFinished() //一度ボールを離した３秒後（ピンコルの処理orこのスクリプトにアクセスするスクリプト攻略化）
	{
		yield return new WaitForSeconds( 3.0f );
		pincol.ResetToBeginning();
		pincol.PlayForward();
		yield return new WaitForSeconds( 0.5f );
		pincol.GetComponent< Pin >().enabled = true;
	}

	/// <summary>
	/// Gutter path: the pending pin replay is stopped, the tween reverses, the pin check stops, and
	/// the ball and pins go back to their recorded start positions.
	/// </summary>
	public void OnMiss() //プールをしてガターに入った時
	{
		// Expects OnBall to have run first, since this stops the coroutine stored there.
		StopCoroutine( ball_finished );
		pincol.PlayReverse();
		pincol.GetComponent< Pin >().enabled = false;
		//ボールが変な動きにならないようにボールの速度と向きのリセット
		ball.GetComponent< Bowlling >().enabled = false;
		ball.GetComponent< Rigidbody >().isKinematic = true;
		ball.GetComponent< Rigidbody >().velocity = Vector3.zero;
		ball.transform.localPosition = ballpos;
		ball.transform.localEulerAngles = new Vector3( 0, 0, 0 );
		ball.GetComponent< Rigidbody >().isKinematic = false;

		//ピンが変な動きにならないようにピンをすべて同じ挙動にしながら速度の初期化
		for( int i = 0; i < pins.Count; i++ )
		{
			pins[ i ].GetComponent< Rigidbody >().isKinematic = true;
			pins[ i ].GetComponent< Rigidbody >().velocity = Vector3.zero;
			pins[ i ].transform.localPosition = pinpos[ i ];
			pins[ i ].transform.localEulerAngles = new Vector3( 0, 0, 0 );
			pins[ i ].GetComponent< Rigidbody >().isKinematic = false;
		}
			pincol.GetComponent< Collider >().enabled = false;
	}

	public void PinOk() //ピンコルにあたった時
	{
		pincol.GetComponent< Pin >().enabled = false;
		StartCoroutine( IClearEvent() );
	}

	private IEnumerator IClearEvent() //0.8秒後にクリア処理
	{
		yield return new WaitForSeconds( 0.8f );
		OnClear( 15 );
	}
}
