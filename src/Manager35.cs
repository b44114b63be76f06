/*
 * Runs a stage where a cube shrinks until it is destroyed, which frees a ball to move under
 * physics, and a switch sends the player to the result scene. Two public trigger methods start the
 * coroutines that do this work.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class Manager35: GameManager {

    public GameObject cube;
    public GameObject ball;
    public TweenPosition switch_tween;

    private float cube_scale=1.0f;

    protected override void Awake(){
        base.Awake ();
    }

    protected override IEnumerator Start(){
        yield return StartCoroutine (base.Start());
    }

    protected override void StageUpdate(){

    }

    protected override void Gimmic(Transform obj3d=null, Transform obj2d=null){

        base.Gimmic (obj3d, obj2d);

        string gimmic_name3d=string.Empty;
        string gimmic_name2d=string.Empty;

        if (obj3d != null) {
            gimmic_name3d = obj3d.name;
        }

        if (obj2d != null) {
            gimmic_name2d = obj2d.name;
        }
    }

    protected override void LocationEvent(int screen_num){
        switch(screen_num){

        }
    }


    public override void TapBtnAction (string text_gimmic="") {

        base.TapBtnAction (text_gimmic);
    }

    public override void BackBtnAction() {

        base.BackBtnAction();
    }

    public override void StageTalk(){
    }

    /// <summary>
    /// Each run shrinks the cube by one frame's deltaTime and then ends, so shrinking only
    /// continues while the method is called repeatedly. At 60 fps that is about 0.017 per call, so
    /// it takes about 30 calls to go from 1.0 to below 0.5.
    /// </summary>
    IEnumerator CubeScaleChange(){

        cube_scale -= Time.deltaTime;
        cube.transform.localScale = new Vector3 (cube_scale, cube_scale, cube_scale);

        if (cube_scale < 0.5f) {
            Destroy (cube);
            // Clearing the constraints lets the ball fall or roll once the cube no longer holds
            // it.
            ball.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
        }

        yield return null;
    }

    IEnumerator SwitchOn(){

        // The ball is frozen before the switch tween plays, and the scene changes one second
        // later.
        ball.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
        switch_tween.PlayForward ();

        yield return new WaitForSeconds (1.0f);

        StartCoroutine (events.SceneMove ("Result"));
    }

    /// <summary>
    /// These wrap the coroutines so a plain void call can start them.
    /// </summary>
    public void TriCubeScaleChange(){
        StartCoroutine (CubeScaleChange ());
    }

    public void TriSwitchOn(){
        StartCoroutine (SwitchOn ());
    }

}
