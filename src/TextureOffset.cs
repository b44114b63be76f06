/*
 * Scrolls the main texture of this object's material each time another script calls Run. Speed can
 * be changed at runtime and restored to its starting value.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour {

  public Vector2 speed;
	private Vector2 init_speed;
	private float offset_x;
	private float offset_y;


	void Start () {

	    if(GetComponent<Renderer>() == null){
	        enabled = false;
	    }

		// Remembers the starting speed so InitSpeed can undo SetSpeed.
		init_speed = speed;
	}

	public void Run () {

		// Moves opposite to speed at one hundredth of it per second: speed.x 50 gives -0.5 per
		// second, and on reaching -1 after two seconds the offset resets to 0.
		offset_x += UnityEngine.Time.deltaTime * speed.x / 100 * -1;
		offset_y += UnityEngine.Time.deltaTime * speed.y / 100 * -1;

		offset_x = offset_x >= 1 || offset_x <= -1 ? 0 : offset_x;
		offset_y = offset_y >= 1 || offset_y <= -1 ? 0 : offset_y;

		var _offset = Vector2.right * offset_x + Vector2.up * offset_y;
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", _offset);
  }

	public void SetSpeed (Vector2 arg_speed) {
		speed = arg_speed;
	}

	public void InitSpeed () {
		speed = init_speed;
	}
}
