/*
 * Fades a sprite's colour through a TweenColor, which Awake adds if it is missing. FadeStart plays
 * start_color to end_color and FadeReverse plays the opposite. Both reset the tween and then wait
 * its duration, so a calling coroutine can yield until the fade ends. FadeReset sets the cached
 * renderer back to white.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof(TweenColor))]

public class ImageFade : MonoBehaviour
{
	SpriteRenderer uni_sprite;
	UISprite ngui_sprite;
	UI2DSprite ngui_2dsprite;
	TweenColor tween;
	
	public Color start_color;
	public Color end_color;
	
	
	// Use this for initialization
	void Awake ()
	{
		if(GetComponent<TweenColor>() == null)
        {
            gameObject.AddComponent<TweenColor>();
        }
		
		tween = GetComponent<TweenColor>();
		
		// Only the first renderer found in this order is cached. FadeReset checks the same order,
		// so it writes to that same cached component.
		if(GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite = GetComponent<SpriteRenderer>();
		}
		else if(GetComponent<UISprite>() != null)
		{
			ngui_sprite = GetComponent<UISprite>();
		}
		else if(GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite = GetComponent<UI2DSprite>();
		}
	}
	
	
	public IEnumerator FadeStart(float time)
	{
		SetFadeTween(start_color,end_color,time);
		// Resetting first makes each call replay from the new from colour, even if the tween has
		// already run.
		tween.ResetToBeginning();
		tween.PlayForward();
		
		yield return new WaitForSeconds(time);
		
	}
	
	public IEnumerator FadeReverse(float time)
	{
		SetFadeTween(end_color,start_color,time);
		tween.ResetToBeginning();
		tween.PlayForward();
		
		yield return new WaitForSeconds(time);
		
	}
	
	public void FadeReset()
	{
		if(this.GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite.color = Color.white;
		}
		else if(this.GetComponent<UISprite>() != null)
		{
			ngui_sprite.color = Color.white;
		}
		else if(this.GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite.color = Color.white;
		}
		
	}
	
	
	void SetFadeTween(Color f,Color t,float set_time)
	{
		tween.from = f;
		tween.to   = t;
		tween.duration = set_time;
	}

}
