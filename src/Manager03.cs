/*
 * Stage 3 manager for a tilting board. Each frame it keeps the board's local X and Z tilt within
 * plus or minus 25 degrees. Ball trigger events press numbered switches, detach the ball, or
 * return it to its start. Once six switch presses are counted, the stage clears once after half a
 * second.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager03 : GameManager
{
    public GameObject st03;
    public List<TweenPosition> switch_obj;
    int switchcnt;
    bool isclear = false;

    public GameObject ball_obj;
    Vector3 ball_reset_pos;

    public Material mat;
    public GameObject board;

    protected override System.Collections.IEnumerator Start()
    {
        // The ball's starting local position is stored so that a "wCol" event can put it back
        // there under st03.
        ball_reset_pos = ball_obj.transform.localPosition;
        yield return StartCoroutine(base.Start());
    }

    protected override void StageUpdate()
    {
        float dgr_x = board.transform.localEulerAngles.x;
        float dgr_z = board.transform.localEulerAngles.z;

        // Unity reports Euler angles from 0 to 360, so values above 180 are shifted into negative
        // degrees, for example 340 becomes -20, which makes the 25-degree limits symmetric.
        if (dgr_x > 180)
        {
            dgr_x = board.transform.localEulerAngles.x - 360;
        }

        if (dgr_z > 180)
        {
            dgr_z = board.transform.localEulerAngles.z - 360;
        }

        // Each clamp writes back the other axes' raw values. For example, an X of 330 (that is,
        // -30) becomes -25, while Y and Z keep their current angles.
        if (dgr_x <= -25f)
        {
            float x = -25f;
            float y = board.transform.localEulerAngles.y;
            float z = board.transform.localEulerAngles.z;
            board.transform.localEulerAngles = new Vector3(x, y, z);
        }

        if (dgr_x >= 25f)
        {
            float x = 25f;
            float y = board.transform.localEulerAngles.y;
            float z = board.transform.localEulerAngles.z;
            board.transform.localEulerAngles = new Vector3(x, y, z);
        }

        if (dgr_z <= -25f)
        {
            float x = board.transform.localEulerAngles.x;
            float y = board.transform.localEulerAngles.y;
            float z = -25f;
            board.transform.localEulerAngles = new Vector3(x, y, z);
        }

        if (dgr_z >= 25f)
        {
            float x = board.transform.localEulerAngles.x;
            float y = board.transform.localEulerAngles.y;
            float z = 25f;
            board.transform.localEulerAngles = new Vector3(x, y, z);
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

    public void OnBallEvent(UnityPhysicsTrigger2 trigger)
    {
        Debug.Log(trigger.object_name);
        if (trigger.object_name.Contains("pCylinder"))
        {
            // The name must be "pCylinder" followed by an integer that is a valid index into
            // switch_obj; for example, "pCylinder2" presses switch_obj[2].
            int i = int.Parse(trigger.object_name.Replace("pCylinder", string.Empty));
            // Disabling the collider, playing the tween forward and swapping the material all mark
            // the switch as pressed, and each pressing event adds one to switchcnt.
            switch_obj[i].GetComponent<MeshCollider>().enabled = false;
            switch_obj[i].PlayForward();
            switchcnt++;
            switch_obj[i].GetComponent<MeshRenderer>().material = mat;
        }
        if(trigger.object_name == "wTri")
        {
            // "wTri" unparents the ball so it no longer follows the board.
            ball_obj.transform.parent = null;
        }
        if(trigger.object_name == "wCol")
        {
            // "wCol" puts the ball back under st03 before restoring its saved local position, so
            // that position is read relative to st03.
            ball_obj.transform.parent = st03.transform;
            ball_obj.transform.localPosition = ball_reset_pos;
        }

        // Checked on every ball event; isclear starts the clear only once.
        if (switchcnt == 6 && !isclear)
        {
            isclear = true;
            StartCoroutine(IClearEvent());
        }
    }
    private System.Collections.IEnumerator IClearEvent()
    {
        yield return new WaitForSeconds(0.5f);
        OnClear(3);
    }
}
