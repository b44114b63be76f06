/*
 * Shakes the object by looping a TweenPosition between its current local position and that
 * position plus shake_position. ShakeStart is a coroutine and must be run with StartCoroutine. It
 * loops for time seconds, then lets the current leg finish.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TweenPosition))]

public class ShakeScreen : MonoBehaviour
{

    private TweenPosition tween;
    private Vector3 init_position;
    public Vector3 shake_position;

    void Awake()
    {
        if (this.GetComponent<TweenPosition>() == null)
        {
            this.gameObject.AddComponent<TweenPosition>();
        }

        tween = this.GetComponent<TweenPosition>();
    }

    // 画面を振動させる
    public IEnumerator ShakeStart(float time, float speed)
    {
        init_position = this.transform.localPosition;   //振動の基準点
        SetShakeTween(speed);
        // Restarts from the beginning so that an earlier run's progress does not carry over.
        tween.ResetToBeginning();
        tween.PlayForward();

        //指定した時点になったら終了
        float counter = 0f;
        while (counter < time)
        {
            counter += Time.deltaTime;
            yield return null;
        }

        //ループを終了
        tween.style = UITweener.Style.Once;

        while (tween.enabled)
        {
            yield return null;
        }

        yield break;
    }

    //設定
    void SetShakeTween(float set_speed)
    {
        tween.from = init_position;
        tween.to = init_position + shake_position;
        // Each leg lasts set_speed seconds, so a larger value gives a slower shake.
        tween.duration = set_speed;
        tween.style = UITweener.Style.Loop;
    }
}
