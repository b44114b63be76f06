/*
 * Stage 25 controller where the ball cycles through three sizes and materials, and only at the
 * largest size can it knock a cap loose to clear the stage. OnEventBtn turns the ball collider on,
 * OnBall advances the size, and OnCap00/OnCap01 check it before releasing a cap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager25 : GameManager
{
	public GameObject ball;
	public GameObject ballcol;
	public GameObject cap00;
	public GameObject cap01;

	public List<Material> mats = new List<Material>();

	/// <summary>
	/// Current size step, kept in 0..2; it indexes mats, which therefore needs at least three
	/// entries.
	/// </summary>
	int ballcnt;

	public void OnEventBtn()
	{
		ballcol.GetComponent<Collider>().enabled = true;
	}

	protected override IEnumerator Start () 
	{		
		yield return StartCoroutine(base.Start());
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
	

	public void OnBall()
	{
		++ballcnt;
		// Example: from 2 the increment gives 3, which wraps to 0, so repeated calls from the
		// start go 1, 2, 0, 1.
		if(ballcnt >= 3)
		{
			ballcnt = 0;
		}
		ball.GetComponent<MeshRenderer>().material = mats[ballcnt];

		switch(ballcnt)
		{
			case 0:
			ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			ballcol.GetComponent<SphereCollider>().radius = 0.15f;
			break;

			case 1:
			ball.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			ballcol.GetComponent<SphereCollider>().radius = 0.08f;
			break;

			case 2:
			ball.transform.localScale = new Vector3(1f, 1f, 1f);
			ballcol.GetComponent<SphereCollider>().radius = 0.08f;
			break;
		}
	}

	public void OnCap00()
	{
		// Only step 2 (scale 1) hands the cap to physics and starts the clear.
		if(ballcnt == 2)
		{
			cap00.GetComponent<Rigidbody>().isKinematic = false;
			StartCoroutine(IClearEvent());
		}
	}


	public void OnCap01()
	{
		if(ballcnt == 2)
		{
			cap01.GetComponent<Rigidbody>().isKinematic = false;
			StartCoroutine(IClearEvent());
		}
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(25);
	}
}
