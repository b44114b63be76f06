/*
 * Stage 23 controller that hides each of eight sticks once it has been held for three seconds in
 * total. Each OnStickNN/ReleaseNN pair toggles a flag. While a flag is set, StageUpdate adds frame
 * time to the matching timer. OnIceCnt reports the stage through OnClear half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Manager23 : GameManager
{
	public GameObject stick01;
	public GameObject stick02;
	public GameObject stick03;
	public GameObject stick04;
	public GameObject stick05;
	public GameObject stick06;
	public GameObject stick07;
	public GameObject stick08;

	/// <summary>
	/// Set by OnStickNN and cleared by ReleaseNN; while true, the matching timer runs.
	/// </summary>
	bool flg01;
	bool flg02;
	bool flg03;
	bool flg04;
	bool flg05;
	bool flg06;
	bool flg07;
	bool flg08;
	
	/// <summary>
	/// Running seconds per stick; these are never reset, so releasing a stick only pauses its
	/// count.
	/// </summary>
	float time01;
	float time02;
	float time03;
	float time04;
	float time05;
	float time06;
	float time07;
	float time08;
	
	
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
	
	
	protected override void StageUpdate () 
	{
		// Example: holding for 2 s, releasing, then holding 1 s more reaches 3 and hides stick01;
		// after that it is deactivated again every frame while the flag stays set.
		if(flg01)
		{
			time01 += Time.deltaTime;
			if(time01 >= 3f)
			{
				stick01.SetActive(false);
			}
		}


		if(flg02)
		{
			time02 += Time.deltaTime;
			if(time02 >= 3f)
			{
				stick02.SetActive(false);
			}
		}

		
		if(flg03)
		{
			time03 += Time.deltaTime;
			if(time03 >= 3f)
			{
				stick03.SetActive(false);
			}
		}
	
		
		if(flg04)
		{
			time04 += Time.deltaTime;
			if(time04 >= 3f)
			{
				stick04.SetActive(false);
			}
		}
		
		
		if(flg05)
		{
			time05 += Time.deltaTime;
			if(time05 >= 3f)
			{
				stick05.SetActive(false);
			}
		}
		
		
		if(flg06)
		{
			time06 += Time.deltaTime;
			if(time06 >= 3f)
			{
				stick06.SetActive(false);
			}
		}
		
		
		if(flg07)
		{
			time07 += Time.deltaTime;
			if(time07 >= 3f)
			{
				stick07.SetActive(false);
			}
		}
		
		
		if(flg08)
		{
			time08 += Time.deltaTime;
			if(time08 >= 3f)
			{
				stick08.SetActive(false);
			}
		}
	}



	public void OnStick01()
	{
		flg01 = true;
	}
	public void Release01()
	{
		flg01 = false;
	}

	public void OnStick02()
	{
		flg02 = true;
	}
	public void Release02()
	{
		flg02 = false;
	}

	public void OnStick03()
	{
		flg03 = true;
	}
	public void Release03()
	{
		flg03 = false;
	}

	public void OnStick04()
	{
		flg04 = true;
	}
	public void Release04()
	{
		flg04 = false;
	}

	public void OnStick05()
	{
		flg05 = true;
	}
	public void Release05()
	{
		flg05 = false;
	}

	public void OnStick06()
	{
		flg06 = true;
	}
	public void Release06()
	{
		flg06 = false;
	}

	public void OnStick07()
	{
		flg07 = true;
	}
	public void Release07()
	{
		flg07 = false;
	}

	public void OnStick08()
	{
		flg08 = true;
	}
	public void Release08()
	{
		flg08 = false;
	}



	/// <summary>
	/// Each call starts its own delayed clear, so two calls reach OnClear twice.
	/// </summary>
	public void OnIceCnt()
	{
		StartCoroutine(IClearEvent());
	}
	
	
	/// <summary>
	/// Waits 0.5 s before reporting stage 23 as cleared.
	/// </summary>
	IEnumerator IClearEvent()
	{
		yield return new WaitForSeconds(0.5f);
		OnClear(23);
	}
}
