/*
 * Stage 5 flight manager. OnStartPlane unfreezes the plane, enables its AirPlane script and
 * collider, and restores the body top's pose. While the plane flies, Update drifts the roll rate
 * randomly up or down and adds joystick input. A body trigger on "pCube45" clears the stage, and
 * one whose name contains "Dead" resets the plane. The body-top trigger on "pCube45" also resets
 * it unless the stage has already cleared, and resetflg makes body events ignored until the next
 * start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager05 : GameManager
{
    public GameObject StartPlane;
    public GameObject plane_physics;
    /// <summary>
    /// Saved once in Start; PlaneReset puts the plane back here with zero rotation.
    /// </summary>
    Vector3 plane_reset_pos;
    public JoyStick joystick;
    /// <summary>
    /// Accumulates across frames and is zeroed only by PlaneReset; Update applies it as the Z
    /// angular velocity.
    /// </summary>
    public float roll;
    private bool plane_move;
    public GameObject count;

    private bool resetflg; //何回もリセットしないように
    private bool clearflg; //落下中にクリアした場合のリセットをしないように

    public GameObject bodytop;
    /// <summary>
    /// The body top's starting local pose, restored each time a flight starts.
    /// </summary>
    Vector3 bodytoppos;
    Vector3 bodytoprot;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override IEnumerator Start()
    {
        bodytoppos = bodytop.transform.localPosition;
        bodytoprot = bodytop.transform.localEulerAngles;
        plane_reset_pos = plane_physics.transform.localPosition;
        yield return StartCoroutine(base.Start());
    }

    private void Update()
    {
        if (plane_move)
        {
            //飛行機の傾きをeulerで図る
            Vector3 plane_euler = plane_physics.transform.localEulerAngles;
            // The integer form of Random.Range excludes its maximum, so dgr is 0 or 1 with equal
            // chance, choosing a drift of +0.02 or -0.02 for this frame.
            int dgr = Random.Range(0, 2);
            //大体-0.02fくらい
            if (dgr != 0)
            {
                roll -= 0.02f;
                // Stick X pushes roll opposite to its sign. For example, from roll 0 on a dgr=1
                // frame, a stick X of 1 gives 0 - 0.02 - 0.05 = -0.07.
                roll += joystick.stick_state.x * -0.05f;
                plane_physics.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, roll);
            }
            //大体0.02くらい
            else
            {
                roll += 0.02f;
                roll += joystick.stick_state.x * -0.05f;
                plane_physics.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, roll);
            }
        }
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string strobj = string.Empty;
        string strobj2d = string.Empty;
        if (obj3d != null)
        {
            strobj = obj3d.name;
        }

        if (obj2d != null)
        {
            strobj2d = obj2d.name;
        }
    }

    protected override void LocationEvent(int screen_num)
    {
        switch (screen_num)
        {

        }
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }

    public override void StageTalk()
    {



    }

    public void OnStartPlane()
    {
        plane_physics.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        plane_physics.GetComponent<AirPlane>().enabled = true;
        plane_physics.GetComponent<Collider>().enabled = true;
        bodytop.transform.localPosition = bodytoppos;
        bodytop.transform.localEulerAngles = bodytoprot;
        StartPlane.SetActive(false);
        plane_move = true;
        resetflg = false;
    }

    public void OnBodyEvent(UnityPhysicsTrigger2 trigger)
    {
        if (resetflg == false)
        {
            if (trigger.object_name == "pCube45")
            {
                // Freezing Y and disabling AirPlane stop the thrust and vertical drift. clearflg
                // then stops the body top's later contact with the same "pCube45" from triggering
                // a reset.
                plane_physics.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
                plane_physics.GetComponent<AirPlane>().enabled = false;
                plane_move = false;
                clearflg = true;
                StartCoroutine(IClearEvent());
            }
            if (trigger.object_name.Contains("Dead"))
            {
                // resetflg is set so that further body triggers during this flight are ignored
                // until OnStartPlane clears it.
                resetflg = true;
                PlaneReset();
            }
        }
    }

    public void OnBodyTopEvent(UnityPhysicsTrigger2 trigger)
    {
        // If the body top reaches "pCube45" before the body has cleared, the plane is treated as
        // crashed and reset.
        if (trigger.object_name == "pCube45" && clearflg == false)
        {
            resetflg = true;
            PlaneReset();
        }
    }

    private void PlaneReset()
    {
        // FreezeAll and the disabled collider keep the parked plane still and out of triggers
        // until OnStartPlane releases them.
        plane_physics.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        plane_physics.GetComponent<AirPlane>().enabled = false;
        plane_physics.GetComponent<Collider>().enabled = false;
        plane_physics.transform.localPosition = plane_reset_pos;
        plane_physics.transform.localEulerAngles = new Vector3(0,0,0);
        StartPlane.SetActive(true);
        plane_move = false;
        roll = 0;
    }

    private IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(5);
    }
}
