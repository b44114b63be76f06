/*
 * Scrolls the main texture of this object's renderer by moving its offset against the serialized
 * speed each frame, snapping each axis back to 0 once it reaches 1 or -1.
 */
using UnityEngine;

public class GlobalTextureOffset : MonoBehaviour {
  [SerializeField]protected Vector2 speed;
  protected Vector2 init_speed;
  protected float offset_x = 0f;
  protected float offset_y = 0f;

  protected virtual void Start () {
    if (this.GetComponent<Renderer>() == null) {
      this.enabled = false;
    }
    init_speed = speed;
  }

  protected virtual void Update () {
    // With speed.x = 50, offset_x drops 0.5 per second and resets to 0 about two seconds in.
    offset_x += (Time.deltaTime * speed.x / 100f)*-1f;
    offset_y += (Time.deltaTime * speed.y / 100f)*-1f;

    offset_x = offset_x >= 1f ? 0f : offset_x;
    offset_x = offset_x <= -1f ? 0f : offset_x;
    offset_y = offset_y >= 1f ? 0f : offset_y;
    offset_y = offset_y <= -1f ? 0f : offset_y;

    Vector2 offsetPos = Vector2.right * offset_x + Vector2.up * offset_y;
    this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetPos);
  }
}
