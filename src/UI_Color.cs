/*
 * Tweens the colour of obj's UI2DSprite between its starting colour and change_color. Init must
 * run first, because it caches the sprite, tween and collider and saves the original colour. Each
 * coroutine enables the collider for the length of the tween, so taps are blocked while the colour
 * changes, and then disables it.
 */
using UnityEngine;
using System.Collections;

public class UI_Color : MonoBehaviour {
//変数たち
//============================
	//色変更アニメーションをさせるオブジェクト
	public GameObject obj;
	//変更させたい色
	public Color change_color;
	//初め（元の）色を入れる
	private Color origin_color;
	//============================

	public void Init (){
		sprite    = obj.GetComponent<UI2DSprite>();
		tween     = obj.GetComponent<TweenColor>();
		col2d     = obj.GetComponent<Collider2D>();
		origin_color = sprite.color;
	}
	//============================
	//コルーチン
	//============================
	public IEnumerator ColorChange (float time) {
		col2d.enabled = true;
		tween.from = origin_color;
		tween.to = change_color;
		tween.duration = time;
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled = false;
	}
	/// <summary>
	/// Mirrors ColorChange, always starting from change_color rather than from the sprite's current
	/// colour.
	/// </summary>
	public IEnumerator ColorReturn (float time) {
		col2d.enabled = true;
		tween.from = change_color;
		tween.to = origin_color;
		tween.duration = time;
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled = false;
	}
	//============================




//プロパティたち
//============================
    public UI2DSprite sprite { get; set; }
	public TweenColor tween { get; set; }
	public Collider2D col2d { get; set; }
//============================
}
