/*
 * Forwards to Manager14.OnCube02: OnMiss passes 1 and OnPer00 passes 0.
 */
using UnityEngine;

public class Cube02 : MonoBehaviour {
    [SerializeField] Manager14 mana;
    public void OnMiss(){
        mana.OnCube02 (1);
    }
    public void OnPer00(){
        mana.OnCube02 (0);
    }
}
