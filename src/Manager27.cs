/*
 * Stage 27 controller with no state of its own. OnIceCnt starts a coroutine that reports stage 27
 * cleared half a second later, and Gimmic only defers to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager27 : GameManager
{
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







	public void OnIceCnt()
	{
		StartCoroutine(IClearEvent());
	}
	
	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(27);
	}


}
