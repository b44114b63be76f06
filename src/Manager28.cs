/*
 * Stage 28 controller that swaps balls when the first one reaches the wall. WallCol hides and
 * disables ball01 and its St36Ball script, removes the wall and shows ball02. OnGoal plays the
 * button tween forward and clears the stage after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class Manager28 : GameManager
{
	public GameObject ball01;
	public GameObject ball02;
	public GameObject wall;
	public GameObject btn;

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



	public void WallCol()
	{
		ball01.GetComponent<MeshRenderer>().enabled = false;
		// With its collider off, ball01 raises no further trigger events.
		ball01.GetComponent<Collider>().enabled = false;
		ball01.GetComponent<St36Ball>().enabled = false;
		wall.SetActive(false);
		ball02.SetActive(true);
	}

	public void OnGoal()
	{
		btn.GetComponent<TweenPosition>().PlayForward();
		StartCoroutine(IClearEvent());
	}

	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(28);
	}
}
