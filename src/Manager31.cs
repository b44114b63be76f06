/*
 * Stage 31 controller for a ball, a floor and a rotating bar. Holding the bar stops its tween and
 * hides the floor, and releasing it restores both. OnBall lets the ball fall, ResetBall returns it
 * to its start position, and OnIceCnt clears the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager31 : GameManager
{
	public GameObject ball;
	public GameObject floor;
	public TweenRotation bar;

	Vector3 ballpos;
	protected override IEnumerator Start () 
	{		
		// Captured before base setup so ResetBall has the original spot.
		ballpos = ball.transform.localPosition;
		yield return StartCoroutine(base.Start());
	}

	public void OnEvent()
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




	public void OnBar()
	{
		bar.enabled = false;
		floor.SetActive(false);
	}

	public void ReleaseBar()
	{
		bar.enabled = true;
		floor.SetActive(true);
	}

	public void OnBall()
	{
		ball.GetComponent<Rigidbody>().useGravity = true;
	}

	public void ResetBall()
	{
		ball.transform.localPosition = ballpos;
		// Velocity is zeroed and gravity turned off so the ball stays where it is put until
		// OnBall.
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ball.GetComponent<Rigidbody>().useGravity = false;
	}

	public void OnIceCnt()
	{
		StartCoroutine(IClearEvent());
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(31);
	}
}
