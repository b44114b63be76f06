/*
 * Replaces world gravity on this body with a fixed acceleration vector, which is pushed onto the
 * Rigidbody every physics step.
 */
using UnityEngine;

public class LocalGravity : MonoBehaviour
{
	public Vector3 localGravity;//ローカルの重力

	private Rigidbody rb;

   void Start ()
   {
       rb = GetComponent<Rigidbody> ();
       rb.useGravity = false;//地球の重力は解除
   }

   void FixedUpdate ()
   {
       setLocalGravity ();
   }

   void setLocalGravity()
   {
       rb.AddForce (localGravity, ForceMode.Acceleration);
   }
}
