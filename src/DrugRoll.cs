/*
 * Spins a target object when this object is clicked and dragged. A press records the cursor
 * position. Each drag frame then rotates the target about one local axis, in proportion to how far
 * the cursor is from that press point.
 */
using UnityEngine;

public class DrugRoll : MonoBehaviour {
	
	public enum Coordinate 
    {
        X,
        Y,
		None
    }
	
    private Vector3 screenPoint;
    private Vector3 offset;
    public Coordinate Select_Axis;
	
	public GameObject roll_obj;
	public float move_speed;
	[SerializeField]
	private float test_x;
	[SerializeField]
	private float test_y;
	
	
    void OnMouseDown() {
	screenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
        offset = roll_obj.transform.localEulerAngles;
		// With no axis selected, a press instead sets the target's world rotation to zero on x and
		// y and moves z back 30 degrees.
		if(Select_Axis == Coordinate.None){
			float z = roll_obj.transform.eulerAngles.z;
			roll_obj.transform.eulerAngles = 
				new Vector3(0.0f,0.0f,(z - 30.0f));
		}
    }
	
	void OnMouseDrag(){
		Vector3 now_pos = new Vector3(Input.mousePosition.x,Input.mousePosition.y, screenPoint.z);
		Vector3 vec_pos = now_pos - screenPoint;
		float rota_axis_x = roll_obj.transform.localEulerAngles.x;
		float rota_axis_y = roll_obj.transform.localEulerAngles.y;
		float rota_axis_z = roll_obj.transform.localEulerAngles.z;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
			// Rotation happens only while the main camera's ray under the cursor hits a collider
			// tagged "Touch".
			if(hit.collider.tag == "Touch"){
				if(Select_Axis == Coordinate.X){
					// The offset is measured from the press point, so the turn repeats every
					// frame: with move_speed 0.5 and the cursor held 10 pixels right, the target
					// turns 5 degrees per frame.
					roll_obj.transform.Rotate(vec_pos.x * move_speed,0.0f,0.0f);
					
				}else if(Select_Axis == Coordinate.Y){
					roll_obj.transform.Rotate(0.0f,vec_pos.y * move_speed,0.0f);
				}
			}
        }
		
	}
}
