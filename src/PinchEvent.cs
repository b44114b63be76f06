/*
 * Scales pinch_target uniformly from the change in spread of the first two fingers and fires
 * pitch_event once the zoom reaches clear_value. BackDist is captured when either finger begins.
 * While both fingers move, ZoomValue is (NewDist - BackDist) / ZoomSpeed, floored at 0.01, and the
 * scale is applied only when a ray from finger 0 hits a collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class PinchEvent : MonoBehaviour
{
    public GameObject pinch_target;

    float BackDist;
    float BackZoomValue;
    float NewDist;

    float ZoomSpeed = 500f;
    float Speed = 0.025f; // ズームを動作させるための移動量：ブレないようにするには少し移動しないとズームしないようにします。 

    //カメラの距離をズームにしてみた。
    public float ZoomValue;
    float NowZoomValue;

    public float clear_value;

	[SerializeField]
	UnityEvent pitch_event;

	void Update ()
	{
		if (Input.touchCount >= 2) // マルチタップか
        {
            Touch Finger0 = Input.GetTouch(0);
            Touch Finger1 = Input.GetTouch(1);

            //2点目のタッチが始まった時
            // スマフォをタッチ
            if (Finger0.phase == TouchPhase.Began || Finger1.phase == TouchPhase.Began)
            {
                // The baseline is not updated while the fingers move, so the zoom is measured
                // against the spread at touch start.
                BackDist = Vector2.Distance(Finger0.position, Finger1.position);
            }
            else if (Finger0.phase == TouchPhase.Moved && Finger1.phase == TouchPhase.Moved) // マルチタップでスワイプを行うと「距離」を取得
            {
                // 現在位置
                NewDist = Vector2.Distance(Finger0.position, Finger1.position);

                // 指を離した位置と、今の位置の差
                // 現在位置ー指を話した位置」÷Speed : 動かしたくないと思ったので、Speed大きくしてみた。 


                ZoomValue = (BackDist - NewDist) / ZoomSpeed * -1;
                // Pinching inward gives a negative value, which this floor turns into the minimum
                // scale of 25.
                if (ZoomValue <= 0.01f) ZoomValue = 0.01f;

                Ray ray = Camera.main.ScreenPointToRay(Finger0.position);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
					// Spreading 10 pixels gives 0.02, which becomes a scale of 50; spreading 50
					// pixels gives 0.1, or 250, which is clamped to 80.
					float value = ZoomValue * 2500f;
					if(value >= 80f)
					{
						value = 80f;
					}
					else if(value <= 25f)
					{
						value = 25f;
					}

					pinch_target.transform.localScale = new Vector3(value, value, value);
					// Fires on every qualifying frame while the zoom stays at or above
					// clear_value, not just once.
					if(ZoomValue >= clear_value)
					{
						pitch_event.Invoke();
					}
                }
            }
        }      
	}
}
