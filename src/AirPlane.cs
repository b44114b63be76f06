using UnityEngine;

public class AirPlane : MonoBehaviour
{
    public Vector3 first_speed;
    public float speed;
    public float resistor_y;
    private Rigidbody plane_physics;

    /// <summary>
    /// Initial velocity is set each time the component is enabled, so every launch starts at
    /// first_speed.
    /// </summary>
    private void OnEnable()
    {
        this.plane_physics = GetComponent<Rigidbody>();
        this.plane_physics.velocity = first_speed;
    }

    private void FixedUpdate()
    {
        // Forces are in local axes: resistor_y on Y and speed forward on Z, applied every physics step.
        this.plane_physics.AddRelativeForce(0, resistor_y, speed);
    }
}
