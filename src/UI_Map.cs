/*
 * Toggles the map root object's active state through MapChange.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Map : MonoBehaviour {

    public GameObject obj;
    public List<GameObject> btn_move;

    public void MapChange(bool enable)
    {
        obj.SetActive(enable);
    }
}
