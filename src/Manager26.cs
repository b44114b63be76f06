/*
 * Stage 26 controller for a ball on two plates. Start records the ball position and plate angles
 * before base setup so that MissReset can restore them. OnEvent lets gravity act on the ball after
 * 1.2 s, and OnGoal clears the stage after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager26 : GameManager
{
	public GameObject ball;
	public GameObject plate01;
	public GameObject plate02;

	Vector3 ballpos;
	Vector3 plate01rota;
	Vector3 plate02rota;

	protected override IEnumerator Start ()
	{
		ballpos = ball.transform.localPosition;
		plate01rota = plate01.transform.localEulerAngles;
		plate02rota = plate02.transform.localEulerAngles;
		yield return StartCoroutine(base.Start());
	}

	public void OnEvent()
	{
		StartCoroutine(IEventFinished());
	}

	IEnumerator IEventFinished()
	{
		// Delay before the ball starts falling.
		yield return new WaitForSeconds(1.2f);
		ball.GetComponent<Rigidbody>().useGravity = true;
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

	public void OnJoyStick()
	{
		ball.GetComponent<Rigidbody>().useGravity = false;
		ball.GetComponent<Rigidbody>().useGravity = true;
	}

	/// <summary>
	/// Restores only position and angles; the ball's Rigidbody velocity and gravity setting are
	/// left as they are.
	/// </summary>
	public void MissReset()
	{
		ball.transform.localPosition = ballpos;
		plate01.transform.localEulerAngles = plate01rota;
		plate02.transform.localEulerAngles = plate02rota;
	}

	public void OnGoal()
	{
		StartCoroutine(IClearEvent());
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(26);
	}
}
