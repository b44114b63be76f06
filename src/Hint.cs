/*
 * Runs a hint popup. Opening it shows a confirm panel when the player has at least 3 saved points
 * or this stage's answer is already marked "on"; otherwise it shows a zero-points panel.
 * Confirming calls the point manager and opens the hint body 1.2 seconds later. Every close path
 * reverses or hides its panel and disables the hintbase collider.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour {
	
	public GameObject body;
	public GameObject before;
	public GameObject point0;
	public GameObject adsbtn;
	public GameObject hintbase;
	public PointManager pointmana;
	public UILabel messa;
	
	
	/// <summary>
	/// Only OnHint fetches this collider, and the other handlers use it, so they expect OnHint to
	/// have run first.
	/// </summary>
	Collider2D hitback;
	
	
	public void OnHint () {
		if(hitback == null)
			hitback = hintbase.GetComponent<Collider2D> ();
		
		hitback.enabled = true;
		
		if (PlayerPrefs.GetInt ("Point", 0) >= 3) {
			before.SetActive (true);
			before.GetComponent<TweenScale> ().PlayForward ();
		}else if(PlayerPrefs.GetString("Answer_St" + GameManager.stage_num,"off") == "on"){
			before.SetActive(true);
			before.GetComponent<TweenScale> ().PlayForward ();
		}else {
			point0.SetActive(true);
			point0.GetComponent<TweenScale> ().PlayForward ();
		}
	}
	
	public void BeforeOk(){
		pointmana.Answer_Point ();
		
		before.GetComponent<TweenScale> ().PlayReverse ();
		StartCoroutine (IAnsShow ());
	}
	
	IEnumerator IAnsShow(){
		// This delay gives the confirm panel's reverse tween time to play before the body scales
		// in.
		yield return new WaitForSeconds(1.2f);
			body.SetActive(true);
			body.GetComponent<TweenScale>().PlayForward();
	}
	
	public void BeforeNo(){
		before.GetComponent<TweenScale>().PlayReverse();
		hitback.enabled = false;
	}
	
	/// <summary>
	/// Hides the panel at once rather than tweening it, then calls the point manager's MovieAds.
	/// </summary>
	public void Point0Play () {
		pointmana.MovieAds ();
		
		point0.SetActive(false);
		hitback.enabled = false;
	}
	
	public void Point0Close () {
		point0.GetComponent<TweenScale>().PlayReverse();
		hitback.enabled = false;
	}
	
	
	public void BodyClose () {
		body.GetComponent<TweenScale>().PlayReverse();
		hitback.enabled = false;
	}

}
