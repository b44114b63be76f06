/*
 * Wraps an ImageFade on obj with a Collider2D that blocks input during fades. Init activates obj
 * and caches both components, so it must run before the coroutines.
 */
using UnityEngine;
using System.Collections;

public class UI_Fade : MonoBehaviour {
//変数たち
//============================
	//画像をフェードさせるオブジェクト
	public GameObject obj;

//============================
//コルーチンたち
//============================
	public IEnumerator FadeIn (float time){
		col2d.enabled = true;
		yield return StartCoroutine(i_fade.FadeStart(time));
		col2d.enabled = false;
	}
	/// <summary>
	/// Unlike FadeIn, this leaves the collider enabled after the fade, so input stays blocked until
	/// something else disables it.
	/// </summary>
	public IEnumerator FadeOut (float time) {
		col2d.enabled = true;
		yield return StartCoroutine(i_fade.FadeReverse(time));
	}
    public void FadeReset(){
            i_fade.FadeReset();
    }
//============================
//機能たち
//============================
	public void Init (){
		obj.SetActive( true );
		i_fade    = obj.GetComponent<ImageFade>();
		col2d     = obj.GetComponent<Collider2D>();
	}
//============================

//プロパティたち
//============================
    public ImageFade i_fade { get; set; }
	public Collider2D col2d { get; set; }
//============================
}
