/*
 * Runs a stage where spinning a virtual joystick speeds up a shuriken's spin and releasing the
 * stick throws it. StageUpdate counts full rolls of the stick and shortens the shuriken's
 * TweenRotation duration. ReleaseStick reads that duration to choose a launch velocity.
 * ResetShuriken puts the shuriken back after two seconds. Shuriken collisions either pop a balloon
 * or, for one target, slide away the clear button and report the stage as cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;
using System.Linq;
using UnityEngine.UI;

public class Manager34: GameManager {

    public GameObject[] baloons;
    public GameObject clear_button;
    public GameObject shuriken;

    /// <summary>
    /// Captured in Start before the base start runs, so every reset returns the shuriken to its
    /// scene-placed spot.
    /// </summary>
    private Vector3 reset_position;

    /// <summary>
    /// Counts distinct directions reached since the stick last left center; four of them make one
    /// full roll.
    /// </summary>
    private int joystick_rolls = 0;

    public JoyStick2 joystick;

    /// <summary>
    /// One latch per direction, so holding the stick at an edge counts that direction only once.
    /// </summary>
    private bool[] joystick_point = new bool[4];//right, left, up, down

    protected override void Awake(){
        base.Awake ();
    }

    protected override IEnumerator Start(){

        reset_position = shuriken.transform.localPosition;

        yield return StartCoroutine (base.Start());
    }

    protected override void StageUpdate(){

        // Only an exact (0,0), the stick at rest, clears a partial roll.
        if (joystick._position.x == 0 && joystick._position.y == 0) {
            for (int i=0; i<joystick_point.Length; i++) {
                joystick_point [i] = false;
            }
            joystick_rolls = 0;
        }

        if (joystick._position.x >= 0.95f && !joystick_point [0]) {
            joystick_rolls++;
            joystick_point [0] = true;
        } else if (joystick._position.x <= -0.95f && !joystick_point [1]) {
            joystick_rolls++;
            joystick_point [1] = true;
        } else if (joystick._position.y >= 0.95f && !joystick_point [2]) {
            joystick_rolls++;
            joystick_point [2] = true;
        } else if (joystick._position.y <= -0.95f && !joystick_point [3]) {
            joystick_rolls++;
            joystick_point [3] = true;
        }

        // Each full roll cuts the spin duration by 0.5 while it is above 0.5. From the reset value
        // of 2 it drops to 1.5, then 1.0, then 0.5, and stops there.
        if (joystick_rolls == 4 && shuriken.GetComponent<TweenRotation> ().duration > 0.5f) {
            for (int i=0; i<joystick_point.Length; i++) {
                joystick_point [i] = false;
            }

            joystick_rolls=0;
            shuriken.GetComponent<TweenRotation> ().duration -= 0.5f;
        }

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
    /// The launch depends on how fast the shuriken spins. Above 1 second it flies at (0,1,20), at
    /// exactly 1.0 it flies at (0,0,5), and at 0.5 or faster it flies at (0,5,25). Each branch adds
    /// a Rigidbody and schedules the reset.
    /// </summary>
    public void ReleaseStick(){

        if (shuriken.GetComponent<TweenRotation> ().duration > 1f) {
            shuriken.AddComponent<Rigidbody> ();
            shuriken.GetComponent<Rigidbody>().velocity=new Vector3(0,1,20);
            StartCoroutine (ResetShuriken());
        } else if (shuriken.GetComponent<TweenRotation> ().duration > 0.5f) {
            shuriken.AddComponent<Rigidbody> ();
            shuriken.GetComponent<Rigidbody>().velocity=new Vector3(0,0,5);
            StartCoroutine (ResetShuriken());
        } else {
            shuriken.AddComponent<Rigidbody> ();
            shuriken.GetComponent<Rigidbody>().velocity=new Vector3(0,5,25);
            StartCoroutine (ResetShuriken());
        }
    }

    /// <summary>
    /// After two seconds it clears the roll state, sets the spin back to 2 seconds, removes the
    /// Rigidbody so physics stops, and restores the start position.
    /// </summary>
    IEnumerator ResetShuriken(){

        yield return new WaitForSeconds (2f);

        joystick_rolls = 0;

        for (int i=0; i<joystick_point.Length; i++) {
            joystick_point [i] = false;
        }

        shuriken.GetComponent<TweenRotation> ().duration = 2f;

        Destroy(shuriken.GetComponent<Rigidbody> ());
        shuriken.transform.localPosition = reset_position;
    }

    public void OnShurikenEnterEvent(UnityPhysicsTrigger2 trigger){

        // This exact name is checked first because the Contains test below would also match it.
        if (trigger.object_name == "pCylinder1") {
            clear_button.GetComponent<TweenPosition> ().PlayForward ();
            // Disabling the collider stops the clear button from being hit again while it tweens
            // away.
            clear_button.GetComponent<Collider> ().enabled = false;
            StartCoroutine (IClearEvent ());

        } else if (trigger.object_name.Contains("pCylinder")) {
            // The balloon index is the name's numeric suffix minus 4, so "pCylinder5" hides
            // baloons[1].
            int num = int.Parse (trigger.object_name.Replace ("pCylinder", string.Empty)) - 4;
            baloons [num].SetActive (false);
        }
    }

    IEnumerator IClearEvent(){

        yield return new WaitForSeconds (0.5f);

        OnClear (34);

    }

}
