/*
 * Tracks pencil contacts. While this object touches "Paper", it moves a trail renderer onto the
 * paper. Once the manager's paperflg is set, it counts three different pencil colliders, and it
 * raises its event when "PencilCol00" is reached after all three.
 */
using UnityEngine;
using UnityEngine.Events;

public class Compass : MonoBehaviour
{
    [SerializeField]
    TrailRenderer black;

    bool flg01;
    bool flg02;
    bool flg03;

    int rotcnt;

    [SerializeField]
    Manager02 mana;

    [SerializeField]
    UnityEvent Enter_Event;

    private void OnTriggerStay(Collider obj)
    {
        if(obj.transform.name == "Paper")
        {
            // Asking the paper for the point on its bounds nearest this object puts the trail on
            // the paper's surface; enabling it then starts the mark.
            Vector3 objpos = obj.ClosestPointOnBounds(this.transform.position);
            black.transform.position = objpos;
            black.enabled = true;
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if(mana.paperflg)
        {
            if(obj.transform.name.Contains("PencilCol01"))
            {
                // Each flag lets its collider add only one count, so rotcnt can reach 3 only after
                // PencilCol01, 02 and 03 have each been touched.
                if(!flg01)
                {
                    rotcnt++;
                    flg01 = true;
                }
            }
            else if (obj.transform.name.Contains("PencilCol02"))
            {
                if (!flg02)
                {
                    rotcnt++;
                    flg02 = true;
                }
            }
            else if (obj.transform.name.Contains("PencilCol03"))
            {
                if (!flg03)
                {
                    rotcnt++;
                    flg03 = true;
                }
            }
            else if(obj.transform.name.Contains("PencilCol00"))
            {
                // The order of the three pencil hits does not matter, but all three must come
                // before PencilCol00 for the event to fire.
                if (rotcnt == 3)
                {
                    Enter_Event.Invoke();
                }
            }
        }
    }
}
