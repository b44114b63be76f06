using UnityEngine;

public class Pin : MonoBehaviour
{
	//ピンが倒れたかの判定　倒れてたらクリアになるように実装

	/// <summary>あたったピンの数</summary>
	private int pincnt;

	/// <summary>クリアした時の処理を速させるか</summary>
	private bool clearflg;

	/// <summary>ピンとピンコルが当たらなくなった時のイベント</summary>
	[ SerializeField ] private UnityEngine.Events.UnityEvent Exit_Event;

	/// <summary>ピンとピンコルか当たった時のイベント</summary>
	[ SerializeField ] private UnityEngine.Events.UnityEvent Enter_Event;

	/// <summary>
	/// Counts every trigger contact this frame, new or staying; Update reads the count and then resets it.
	/// </summary>
	private void OnTriggerEnter( Collider obj )
	{
		pincnt++;
	}

	private void OnTriggerStay( Collider obj )
	{
		pincnt++;
	}

	/// <summary>
	/// A frame with no contacts fires Exit_Event once, guarded by clearflg. A frame with contacts
	/// fires Enter_Event and resets the count, so Enter_Event can fire on every such frame.
	/// </summary>
	private void Update()
	{
		//ピンとピンコルが当たってなかったら
		if( pincnt == 0 )
		{
			//クリアになってない時に
			if( !clearflg )
			{
				//２度処理を走らせない為の変数
				clearflg = true;
				//ピンとピンコルが当たらなくなった時のイベントを発行する
				Exit_Event.Invoke();
			}
		}
		else
		{
			pincnt = 0;

			//ピンとピンコルが当たったイベントを発行する
			Enter_Event.Invoke();
		}
	}
}
