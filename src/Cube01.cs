/*
 * Forwards to Manager14.OnCube01: OnMiss passes 1 and OnPer00 passes 0.
 */
using UnityEngine;

public class Cube01 : MonoBehaviour {
    [SerializeField] Manager14 mana;
    public void OnMiss(){
        mana.OnCube01 (1);
    }
    public void OnPer00(){
        mana.OnCube01 (0);
    }
}
