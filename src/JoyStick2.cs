/*
 * An analog stick that runs either from touches or from mouse-style callbacks, as chosen by
 * simulate. In touch mode, MultiTouch runs first each frame: it finds the touch over this object's
 * collider, stores its index and starts or stops the stick. Move then follows that touch. In
 * callback mode, the Go methods set stick_use and Move follows the mouse. Either way, Move clamps
 * the knob to a circle and passes the normalised offset to MovePos, MoveRot or MoveScale.
 */
using UnityEngine;


public class JoyStick2 : MonoBehaviour
{
public	enum moves
{
	pos,
	rota,
	scale,
	none,
}

public enum axis{
		
		x,
		
		y,
		
		z,
		
		xyz,
	
		board,
			
	}

	/// <summary>
	/// Index into Input.touches of the touch over the stick, not a finger id, or -1 when there is
	/// none. MultiTouch refreshes it every frame that touch is over the stick.
	/// </summary>
	int touch_num = -1;

    public Camera AttachGUICamera;
    public GameObject AttachJoyStickSprite;

    public GameObject AttachJoyStickBackSprite;
    
    private const float MAX_RADIUS_RATE = 0.25f;

    private bool stick_use;

	/// <summary>
	/// Normalised knob offset within -1 to 1, recomputed every frame the stick is in use.
	/// </summary>
	public Vector2 _position ;
	private float _maxRadius;
	
	public GameObject stage_object;
	public float move_speed;
	public moves moveval;
	public axis rotaval;
	public Vector3 limitmax;
	public Vector3 limitmin;
	public bool simulate;
	
	
	//***************************************************
        void Awake()
    {
		// Awake leaves simulate true, so unless it is changed later, touch mode is used and the Go
		// callbacks return without effect.
		simulate = false;
		
		simulate = true;
		_position = Vector2.zero;
        _maxRadius = AttachJoyStickBackSprite.GetComponent<UI2DSprite>().height * MAX_RADIUS_RATE;
		
	}
	//***************************************************
	
	//***************************************************
    void Update()
    {
		if(simulate)
		{
			MultiTouch();
		}
        
		
		// Move runs after MultiTouch so it sees this frame's touch_num and stick_use.
		Move();
    }
	//***************************************************


    public void GoMouseDown()
    {
		// The callbacks act only in mouse mode. In touch mode, MultiTouch owns stick_use.
		if(!simulate)
		{
        	stick_use = true;
        	AttachJoyStickSprite.transform.position = Vector3.zero;
		}
    }

    public void GoMouseUp()
    {
		if(!simulate)
		{
        	stick_use = false;
        	_position = Vector2.zero;
        	AttachJoyStickSprite.transform.localPosition = Vector3.zero;
		}
    }
	
	public void GoMouseExit()
	{
		if(!simulate)
		{
			stick_use = false;
		}
	}

	//***************************************************
    private void Move()
    {
		
		//******
		Vector3 outpos = new Vector3(0,0,0);
		
		if(simulate)
		{
			// Both checks must pass before touches[touch_num] is read as an index.
			if(!stick_use || (Input.touches.Length <= touch_num)){
		
				return;
			
			}
			
			outpos = AttachGUICamera.ScreenToWorldPoint(Input.touches[touch_num].position);
		}
		else
		{
			if(!stick_use){
			return;
			}
			// Mouse mode follows the cursor directly, with no touch lookup.
			outpos = AttachGUICamera.ScreenToWorldPoint(Input.mousePosition);
		}
		//******
			
		//****
		//移動先のテンプラー座標
      
		
        AttachJoyStickSprite.transform.position = outpos;

        float distance = Vector3.Distance(Vector3.zero, AttachJoyStickSprite.transform.localPosition);

        // For example, with _maxRadius 30 an offset of (0, -45) is pulled to (0, -30), which gives
        // _position (0, -1).
        if (distance > _maxRadius)
        {
			
            float redias = CalcRadian(Vector3.zero, AttachJoyStickSprite.transform.localPosition);

            Vector3 new_localpos = Vector3.zero;
            new_localpos.x = _maxRadius * Mathf.Cos(redias);
            new_localpos.y = _maxRadius * Mathf.Sin(redias);
            AttachJoyStickSprite.transform.localPosition = new_localpos;
			
        }

        _position = new Vector2(AttachJoyStickSprite.transform.localPosition.x / _maxRadius, AttachJoyStickSprite.transform.localPosition.y / _maxRadius);
		
		//****
		
		if(moveval == moves.pos){
			// Dispatch by mode. moves.none leaves stage_object untouched, though the knob still
			// tracks the input.
			MovePos ();
			
		}
		
		else if(moveval == moves.rota){
			
			//***********
			MoveRot ();
			//***********
			
		}
		else if(moveval == moves.scale){
			MoveScale ();
		}
		
		else if (moveval == moves.none){
			
		}

	}
	//***************************************************
	
	//***************************************************
    private float CalcRadian(Vector3 from, Vector3 to)
    {
        // Returns the Atan2 angle in radians of the from-to vector in the x-y plane.
        float dx = to.x - from.x;
        float dy = to.y - from.y;

        float rad = Mathf.Atan2(dy, dx);

        return rad;
    }
	//***************************************************
	
	#region move
	//***************************
	
	
	//***************************************************
	//
	void MovePos(){
		
		
		//axi_modeがｘｙｚなら
		if(rotaval == axis.xyz)
		{
			//---------------
			//変わる前の座標値を格納
			float pox = stage_object.transform.localPosition.x;
			// Offsets add up each frame, so full deflection moves move_speed local units per
			// frame.
			float poy = stage_object.transform.localPosition.y;
			float poz = stage_object.transform.localPosition.z;
			//移動後のポジションを設定
			stage_object.transform.localPosition = new Vector3(_position.x * move_speed + pox,
			                                                   _position.y * move_speed + poy,
			                                                   poz);
		}
		//--------------
		//
		else
		{
			//変わる前の座標値を格納
			float pox = stage_object.transform.localPosition.x;
			// Axes other than xyz move on x and z, with the stick's vertical driving z.
			float poy = stage_object.transform.localPosition.y;
			float poz = stage_object.transform.localPosition.z;
			//移動後のポジションを設定
			stage_object.transform.localPosition = new Vector3(_position.x * move_speed + pox,
			                                                   poy,_position.y * move_speed + poz);

		}
		
		
		
		//-------------
	}
	//***************************************************
	
	//***************************************************
	void MoveRot(){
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
		else if(rotaval == axis.x)
		{
			//*********
			stage_object.transform.RotateAround(Vector3.up, tmp_x);
			//*********
				
		}
		else if(rotaval == axis.y)
		{
			//*********
			stage_object.transform.RotateAround(Vector3.right, tmp_y);
			//*********
		}
			else if(rotaval == axis.board){
					// Board mode here turns about Vector3.left, so a vertical push tilts the
					// opposite way from JoyStick's board mode, which uses Vector3.right. axis.z
					// has no branch, so rotation mode with it does nothing.
					stage_object.transform.RotateAround(Vector3.left, tmp_y);
					
					stage_object.transform.RotateAround(Vector3.forward, tmp_x);
		}
		//-*************

	}
	//***************************************************
	
	//***************************************************
	void MoveScale(){
		// Each frame, x and y scale change by the offset times move_speed.
		float pox = stage_object.transform.localScale.x;
		float poy = stage_object.transform.localScale.y;
		float poz = stage_object.transform.localScale.z;
		//変更後の大きさを設定
		
		//Ｚは何もしないように固定する
		stage_object.transform.localScale = new Vector3(_position.x * move_speed + pox,
		                                                _position.y * move_speed + poy,
		                                                poz);
		
	}
	
	//***************************************************
	//マルチタッチでスティックを操作する
	void MultiTouch()
	{
		//タッチした指の数が０より多いなら
		if(0 < Input.touchCount)
		{
			//タッチした指の数だけループ
			for(int i = 0; i < Input.touchCount; ++i)
			{
				// Only the first touch over a collider with this object's name counts. Its index
				// is stored and the method returns, so later touches are ignored that frame.
				var touch = Input.GetTouch(i);
				var cam = AttachGUICamera.GetComponent<Camera>();
				var toque_pos = cam.ScreenToWorldPoint(touch.position);
				var col = Physics2D.OverlapPoint(toque_pos);
				if (col && col.transform.name == this.transform.name){
					touch_num = i;
					//タップ開始したタイミングかチェック
					if (touch.phase == TouchPhase.Began){
			
						// A touch beginning here starts the stick, and Move repositions the knob
						// in the same frame.
						AttachJoyStickSprite.transform.position = Vector3.zero;
						
						stick_use = true;
						

					}
					//タップ終了したタイミングかチェック
					if (touch.phase == TouchPhase.Ended){
						
						// A touch ending over the stick stops it and recenters the knob.
						stick_use = false;
		       			touch_num = -1;
						
        				_position = Vector2.zero;
						//スティックを中心に戻す
        				AttachJoyStickSprite.transform.localPosition = Vector3.zero;	
					}
							
					return;
				}
			}
			
			// Touches exist but none is over the stick, so the stick is released and sliding off
			// cancels input. With no touches at all, none of this runs and the previous state is
			// kept.
			stick_use = false;
							
			touch_num = -1;
							
	       	_position = Vector2.zero;
			//スティックを中心に戻す
	       	AttachJoyStickSprite.transform.localPosition = Vector3.zero;	
			
		}
	}
	#endregion
//***************************
	

}
