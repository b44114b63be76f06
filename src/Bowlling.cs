/*
 * Each time this component is enabled, it sets its Rigidbody's velocity to first_speed.
 */
using UnityEngine;

public class Bowlling : MonoBehaviour
{
	public Vector3 first_speed;
	public float speed;
	public float resistor_y;
	private Rigidbody ball_physics;

	private void OnEnable()
	{
		ball_physics = GetComponent< Rigidbody >(); 
		ball_physics.velocity = first_speed; 
	}
}
