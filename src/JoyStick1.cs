/*
 * An analog stick driven by event callbacks. GoMouseDown marks the stick in use and remembers how
 * many touches were down. Each Update then moves the knob to the last of those touches, clamps it
 * to a circle, and applies the normalised offset to stage_object as movement, rotation or scaling.
 * GoMouseUp clears and recenters everything. GoMouseExit only stops input, leaving the knob and
 * the offset where they were.
 */
using UnityEngine;

public class JoyStick1 : MonoBehaviour
{
public enum moves
{
	pos,
	rota,
	scale,
}

public enum axis{
		
		x,
		
		y,
		
		z,
		
		xyz,
	
		board,
			
	}

	/// <summary>
	/// Touch count at press time, or -1 after release. Move follows the touch at index touchcnt -
	/// 1.
	/// </summary>
	public int touchcnt =-1;
	
    public GameObject AttachJoyStickSprite;

    public GameObject AttachJoyStickBackSprite;

    public Camera AttachGUICamera;

    private Vector2 _position;

    /// <summary>
    /// Read-only normalised knob offset, each component within -1 to 1.
    /// </summary>
    public Vector2 Position
    {
        get { return _position; }
    }

    private const float MAX_RADIUS_RATE = 0.25f;

    private float _maxRadius;

    private bool stick_use;

	
	public GameObject stage_object;
	public float move_speed;

	
	public Vector3 limitmax;
	public Vector3 limitmin;

	public moves moveval;
	public axis rotaval;

    private void Awake()
    {
		_position = Vector2.zero;
        // The knob radius is a quarter of the base sprite's height, for example 40 for a base 160
        // high.
        _maxRadius = AttachJoyStickBackSprite.GetComponent<UI2DSprite>().height * MAX_RADIUS_RATE;
    }


    private void Update()
    {
        Move();
    }


    public void GoMouseDown()
    {
		//********************
		//タッチした数を格納
		touchcnt = Input.touchCount;
			
        stick_use = true;
		
        AttachJoyStickSprite.transform.position = Vector3.zero;
    }

    public void GoMouseUp()
    {		
		touchcnt = -1;
		
        stick_use = false;

        _position = Vector2.zero;
		
		AttachJoyStickSprite.transform.localPosition = Vector3.zero;		

    }
	public void GoMouseExit(){
		
		stick_use = false;
	}

	  
    /// <summary>
    /// Move stops when the stick is not in use, when the press came with no touches (touchcnt 0),
    /// or when touches have lifted so that index touchcnt - 1 no longer exists. For example, a
    /// press with 2 fingers down follows touch 1 and stops once only 1 touch remains.
    /// </summary>
    private void Move()
    {
		//******
		if(!stick_use || touchcnt <= 0 || Input.touchCount < touchcnt){
		
			return;
			
			}
		
		//******
			
		//****
		//移動先のテンプラー座標
        Vector3 outpos = new Vector3(0,0,0);
		
		
		//今まで入力があるタッチポイントの最後のもの
		outpos = AttachGUICamera.ScreenToWorldPoint(Input.touches[touchcnt - 1].position);
			
		
        
        AttachJoyStickSprite.transform.position = outpos;

        float distance = Vector3.Distance(Vector3.zero, AttachJoyStickSprite.transform.localPosition);

        // An offset beyond _maxRadius is pulled back onto the circle at its own angle.
        if (distance > _maxRadius)
        {
            float redias = CalcRadian(Vector3.zero, AttachJoyStickSprite.transform.localPosition);

            Vector3 new_localpos = Vector3.zero;
            new_localpos.x = _maxRadius * Mathf.Cos(redias);
            new_localpos.y = _maxRadius * Mathf.Sin(redias);
            AttachJoyStickSprite.transform.localPosition = new_localpos;
        }

        // Dividing by _maxRadius maps the clamped offset into the range -1 to 1.
        _position = new Vector2(AttachJoyStickSprite.transform.localPosition.x / _maxRadius, AttachJoyStickSprite.transform.localPosition.y / _maxRadius);
		
		//****
		
		if(moveval == moves.pos){
			
			//------------
			//モードがｘｙｚなら
			if(rotaval == axis.xyz){
				//変わる前の座標値を格納
				float pox = stage_object.transform.localPosition.x;
				float poy = stage_object.transform.localPosition.y;
				float poz = stage_object.transform.localPosition.z;
				//移動後のポジションを設定
				stage_object.transform.localPosition = new Vector3(_position.x * move_speed + pox,
				                                                   _position.y * move_speed + poy,poz);
			}
			//-----------
			else{
				//変わる前の座標値を格納
				float pox = stage_object.transform.localPosition.x;
				// Any axis other than xyz moves on x and z, with the stick's vertical driving z.
				float poy = stage_object.transform.localPosition.y;
				float poz = stage_object.transform.localPosition.z;
				//移動後のポジションを設定
				stage_object.transform.localPosition = new Vector3(_position.x * move_speed + pox,
				                                                   poy,_position.y * move_speed + poz);

			}
			
		}
		
		else if(moveval == moves.rota){
			
			//***********
			//移動方向を持つ
			float tmp_y = _position.y * move_speed;
			//ｘの数値を反転
			float tmp_x = -1 * _position.x * move_speed;
			//***********
			
			if(rotaval == axis.xyz){
				//************
				stage_object.transform.RotateAround(Vector3.right, tmp_y);
				stage_object.transform.RotateAround(Vector3.up, tmp_x);
				 //************
			}
			
			//-*************
			else if(rotaval == axis.x){
				//*********
				stage_object.transform.RotateAround(Vector3.up, tmp_x);
				//*********
				
			}
			else if(rotaval == axis.y){
				//*********
				stage_object.transform.RotateAround(Vector3.right, tmp_y);
				//*********
			}
			else if(rotaval == axis.board){
				// Board mode tilts about right and forward. axis.z has no branch here, so rotation
				// mode with it does nothing.
				stage_object.transform.RotateAround(Vector3.right, tmp_y);
				stage_object.transform.RotateAround(Vector3.forward, tmp_x);
			}
		}

		//-*************
		
		else if(moveval == moves.scale){
			
			// Each frame, x and y scale change by the offset times move_speed; z keeps its value.
			float pox = stage_object.transform.localScale.x;
			float poy = stage_object.transform.localScale.y;
			float poz = stage_object.transform.localScale.z;
			//変更後の大きさを設定
			
			//Ｚは何もしないように固定する
			stage_object.transform.localScale = new Vector3(_position.x * move_speed + pox,
			                                                   _position.y * move_speed + poy,
			                                                   poz);
		}

	}

    /// <summary>
    /// Returns the Atan2 angle in radians of the from-to vector in the x-y plane.
    /// </summary>
    private float CalcRadian(Vector3 from, Vector3 to)
    {
        float dx = to.x - from.x;
        float dy = to.y - from.y;

        float rad = Mathf.Atan2(dy, dx);

        return rad;
    }

}
