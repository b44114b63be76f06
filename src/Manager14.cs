/*
 * Runs a four-cube touch stage. Each OnCubeNN handler takes a touch result, shows a circle on
 * success or a cross otherwise, and switches off that cube group's colliders for one second.
 * Successes from all four handlers add to one shared counter, percnt, and once it reaches three,
 * PerOk schedules the clear half a second later. Each handler has its own collider list, circle,
 * cross and follow-up coroutine, and their numbers are one apart: OnCube00 drives col00, maru01,
 * batsu01 and Cube01After.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager14 : GameManager
{
	//3Dオブジェクト制御パートーーーーーーーーーーーーーーーーーー

	/// <summary>キューブミス時の色1</summary>
	public GameObject cube00;

	/// <summary>
	/// Colliders of cube group 00; OnCube00 switches them off and Cube01After switches them back
	/// on.
	/// </summary>
	public List< GameObject > col00 = new List<GameObject> ();

	/// <summary>キューブミス時の色2</summary>
	public GameObject cube01;

	public List<GameObject> col01 = new List<GameObject> ();

	/// <summary>キューブミス時の色3</summary>
	public GameObject cube02;

	public List<GameObject> col02 = new List<GameObject> ();

	/// <summary>キューブミス時の色4</summary>
	public GameObject cube03;

	public List<GameObject> col03 = new List<GameObject> ();
	//2Dオブジェクト制御パート　ーーーーーーーーーーーーーーーーーー

	private int percnt;

	/// <summary>成功時の○ルーレット01</summary>
	public GameObject maru01;

	public GameObject maru02;

	public GameObject maru03;

	public GameObject maru04;

	/// <summary>失敗時の×ルーレット01</summary>
	public GameObject batsu01;

	public GameObject batsu02;

	public GameObject batsu03;

	public GameObject batsu04;

	protected override IEnumerator Start ()
	{
		yield return StartCoroutine (base.Start ());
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

	public void OnCube00( int touch ) //タッチ判定、引数に0を入れたら成功
	{
		// Disabling the whole group first keeps this cube from taking another touch until
		// Cube01After restores the colliders.
		for( int i = 0; i < col00.Count; i++ )
		{
			col00 [ i ].GetComponent< Collider >().enabled = false;
		}

		if( touch == 0 )
		{
			maru01.SetActive( true );
			percnt++;
			// This fires at the third success and again at every later one, since percnt keeps
			// counting past 3.
			if( percnt >= 3 )
			{
				PerOk();
			}
		}
		else
		{
			batsu01.SetActive( true );
		}

		StartCoroutine( Cube01After() );
	}

	private IEnumerator Cube01After() //処理の1秒後
	{
		// The mark stays visible for this one second before both marks are hidden and the
		// colliders come back.
		yield return new WaitForSeconds( 1.0f );
		maru01.SetActive( false );
		batsu01.SetActive( false );

		for( int i = 0; i < col00.Count; i++ )
		{
			col00 [ i ].GetComponent< Collider >().enabled = true;
		}
	}

	//同じ処理の繰り返し

	public void OnCube01( int touch ) //タッチ判定、引数に0を入れたら成功
	{
		for( int i = 0; i < col01.Count; i++ )
		{
			col01 [ i ].GetComponent< Collider >().enabled = false;
		}

		if( touch == 0 )
		{
			maru02.SetActive( true );
			percnt++;
			if( percnt >= 3 )
			{
				PerOk();
			}
		}
		else
		{
			batsu02.SetActive( true );
		}

		StartCoroutine( Cube02After() );
	}

	private IEnumerator Cube02After() //処理の1秒後
	{
		yield return new WaitForSeconds( 1.0f );
		maru02.SetActive( false );
		batsu02.SetActive( false );

		for( int i = 0; i < col01.Count; i++ )
		{
			col01 [ i ].GetComponent< Collider >().enabled = true;
		}
	}

	public void OnCube02( int touch ) //タッチ判定、引数に0を入れたら成功
	{
		for( int i = 0; i < col02.Count; i++ )
		{
			col02 [ i ].GetComponent< Collider >().enabled = false;
		}

		if( touch == 0 )
		{
			maru03.SetActive( true );
			percnt++;
			if( percnt >= 3 )
			{
				PerOk();
			}
		}
		else
		{
			batsu03.SetActive( true );
		}

		StartCoroutine( Cube03After() );
	}

	private IEnumerator Cube03After() //処理の1秒後
	{
		yield return new WaitForSeconds( 1.0f );
		maru03.SetActive( false );
		batsu03.SetActive( false );

		for( int i = 0; i < col02.Count; i++ )
		{
			col02 [ i ].GetComponent< Collider >().enabled = true;
		}
	}

	public void OnCube03( int touch ) //タッチ判定、引数に0を入れたら成功
	{
		for( int i = 0; i < col03.Count; i++ )
		{
			col03 [ i ].GetComponent< Collider >().enabled = false;
		}

		if( touch == 0 )
		{
			maru04.SetActive( true );
			percnt++;
			if( percnt >= 3 )
			{
				PerOk();
			}
		}
		else
		{
			batsu04.SetActive( true );
		}

		StartCoroutine( Cube04After() );
	}

	private IEnumerator Cube04After() //処理の1秒後
	{
		yield return new WaitForSeconds( 1.0f );
		maru04.SetActive( false );
		batsu04.SetActive( false );

		for( int i = 0; i < col03.Count; i++ )
		{
			col03 [ i ].GetComponent< Collider >().enabled = true;
		}
	}

	public void PerOk()
	{
		StartCoroutine( IClearEvent() );
	}

	private IEnumerator IClearEvent()
	{
		// A half-second pause after the success mark appears, before OnClear is called with this
		// stage's number, 14.
		yield return new WaitForSeconds( 0.5f );
		OnClear( 14 );
	}
}
