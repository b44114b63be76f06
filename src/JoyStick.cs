/*
 * An on-screen analog stick. A touch or mouse press landing on this object's 2D collider claims
 * the stick. The knob sprite then follows that finger within a circle, and the normalised knob
 * offset is applied every frame to stage_object as movement, rotation or scaling. In touch mode
 * MultiTouch runs before Move each frame: MultiTouch decides which finger owns the stick and
 * recenters the knob on release, then Move reads that finger. finger_id is the state they share,
 * with -1 meaning no owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoyStick : MonoBehaviour {
	
public	enum moves{
		pos,rota,scale,none
	}
	
public 	enum axis{
		x,y,z,xyz,board,
	}
	
public	Camera ngui_camera;
public	GameObject stick_sprite;
public	GameObject stickbase_sprite;
public	Vector2 stick_state;
public	List<GameObject> stage_objects = new List<GameObject>();
	private float max_radius;
	/// <summary>
	/// Finger id of the touch that owns the stick, or -1 when it is free. The mouse path uses 1
	/// only as an owned marker.
	/// </summary>
	private int finger_id = -1;
	/// <summary>
	/// Knob travel limit, as a share of the base sprite's height.
	/// </summary>
	private const float MAX_RADIUS_RATE = 0.25f;
	public bool use_touch;
	
	
	public float move_speed;
	public GameObject stage_object;
	public moves moveval;
	public axis rotaval;
	public Vector3 limitmax;
	public Vector3 limitmin;
	
	//***************************************************
	// Use this for initialization
	void Awake () 
	{
		// use_touch is written false and then true, so Awake always leaves it true and Update
		// takes the touch path.
		use_touch = false;
		use_touch = true;
		
		stick_state  = Vector2.zero;
		// A base 200 high gives a 50 unit limit on the knob's local offset.
		max_radius = stickbase_sprite.GetComponent<UI2DSprite>().height * MAX_RADIUS_RATE;
	
	}
	//***************************************************
	
	// Update is called once per frame
	void Update () {
		if(use_touch)
		{
			MultiTouch();
			Move ();
		}
		else
		{
			EditorControll();
			EditorMove();
		}

		
	}
	//***************************************************
	
	
	void EditorControll()
	{
			//ワールド座標に変換
    		Vector3 mousePos  = ngui_camera.ScreenToWorldPoint(Input.mousePosition);
			//オブジェクトのボックスコライダー2DにタッチしたかどうかをoverlapPointで判定
    		Collider2D col = Physics2D.OverlapPoint(mousePos);
			
			//接触したオブジェクトの中に、このスクリプトがついたオブジェクトが含まれていた場合（=自分のオブジェクトが触れた場合）
    		if (col && col.transform.name == this.transform.name){
        		// A mouse press over a collider with this object's name claims the stick, which
        		// EditorMove then follows.
        		if (Input.GetMouseButtonDown(0)){
        				stick_sprite.transform.position = Vector3.zero;
            			finger_id = 1;
        		}
    		}
			
			// Releasing the button anywhere frees the stick and recenters the knob.
			if (Input.GetMouseButtonUp(0)){
				stick_sprite.transform.localPosition = Vector3.zero;
       			finger_id = -1;
			} 
	}
	
	/// <summary>
	/// A finger is claimed only when its touch begins on a collider whose transform shares this
	/// object's name and no finger is held yet. The first touch found over the stick ends the
	/// method, so the checks below run only when no current touch is over it.
	/// </summary>
	void MultiTouch()
	{
		//タップした指の数だけループ
		for(int i = 0; i < Input.touchCount; ++i)
		{
			var touch = Input.GetTouch(i);
			var toque_pos = ngui_camera.ScreenToWorldPoint(touch.position);
			var col = Physics2D.OverlapPoint(toque_pos);
			if (col && col.transform.name == this.transform.name){
        		if (touch.phase == TouchPhase.Began && finger_id == -1){
            		finger_id = Input.touches[i].fingerId;
        		}

				return;
			}
			
		}
		
		// A held finger that has slid off the stick keeps ownership for as long as it stays on the
		// screen.
		for(int i = 0; i < Input.touchCount; ++i)
		{
			if(Input.touches[i].fingerId == finger_id){
				return;
			}
		}
		
		
		// Reached when the owning finger has lifted, or when nothing owned the stick; the stick is
		// released and recentered.
		finger_id = -1;
		stick_state = Vector2.zero;

		stick_sprite.transform.localPosition = Vector3.zero;
	}
	
	public void StickReset(){
				
		// Same release as the end of MultiTouch, for callers outside the frame loop.
		finger_id = -1;
        stick_state = Vector2.zero;
		stick_sprite.transform.localPosition = Vector3.zero;
			
	}
	
	//***************************************************
	void Move()
	{
		Vector3 mostpos = Vector3.zero;
		
		//タップした指の数だけループ
		for(int i = 0; i < Input.touchCount; ++i)
		{
			// Only the owning finger moves the knob. The knob is placed at the finger's world
			// point. If its local offset exceeds max_radius, it is pulled back onto the circle at
			// the same angle. For example, with max_radius 50 an offset of (60, 80) is 100 long;
			// the CalcRadian angle gives (30, 40), and stick_state becomes (0.6, 0.8). Each
			// component ends up within -1 to 1.
			if(Input.touches[i].fingerId == finger_id){
				//画面上の位置をGUIカメラのワールド座標に変換
				mostpos = ngui_camera.ScreenToWorldPoint(Input.touches[i].position);
				//変換後の座標をスティックの座標に設定
				stick_sprite.transform.position = mostpos;
				
				//スティックの一を基準に、基準点からの最大の距離と比較で得たきょりをどちが大きいか調べる
				float distance = Vector3.Distance(Vector3.zero, stick_sprite.transform.localPosition);	
				//distanceがmax_radiusを超えている場合は
				if(distance > max_radius){
					//rediasを計算
					float redias = CalcRadian(Vector3.zero, stick_sprite.transform.localPosition);
					//あたらしいスティックの座標を格納する
					Vector3 new_localpos = Vector3.zero;
					//スティックのｘを基準座標のｘから最大範囲までの距離とコサインを掛ける
					new_localpos.x = max_radius * Mathf.Cos(redias);
					//yを基準座標のｙから最大範囲までの距離とサインを掛ける
					new_localpos.y = max_radius * Mathf.Sin(redias);
					//スティックの座標に計算しあらたにもとめた座標を格納する
					stick_sprite.transform.localPosition = new_localpos;
				}
				//ベースとスティックの差分を変換用に設定
				stick_state = new Vector2(stick_sprite.transform.localPosition.x / max_radius, stick_sprite.transform.localPosition.y / max_radius);
				
				// Dispatch by mode. moves.none still moves the knob and updates stick_state but
				// leaves stage_object unchanged.
				if(moveval == moves.pos)
				{
					MovePos();	
				}
				
				else if(moveval == moves.rota)
				{
					MoveRot();
				}
				
				else if(moveval == moves.scale)
				{
					MoveScale();	
				}
				
				else if(moveval == moves.none)
				{
				
				}
			}
		}
	}
	//***************************************************
	
	//***************************************************
	void EditorMove()
	{
		// Mouse counterpart of Move, with the same clamp and dispatch, driven by the cursor while
		// EditorControll has claimed the stick.
		if(finger_id != -1)
		{
			Vector3 most_pos = Vector3.zero;
			//画面上の位置をGUIカメラのワールド座標に変換
			most_pos = ngui_camera.ScreenToWorldPoint(Input.mousePosition);
			//変換後の座標をスティックの座標に設定
			stick_sprite.transform.position = most_pos;
			//スティックの一を基準に、基準点からの最大の距離と比較で得たきょりをどちが大きいか調べる
			float distance = Vector3.Distance(Vector3.zero, stick_sprite.transform.localPosition);	
			//distanceがmax_radiusを超えている場合は
			if(distance > max_radius){
				//rediasを計算
				float redias = CalcRadian(Vector3.zero, stick_sprite.transform.localPosition);
				//あたらしいスティックの座標を格納する
				Vector3 new_localpos = Vector3.zero;
				//スティックのｘを基準座標のｘから最大範囲までの距離とコサインを掛ける
				new_localpos.x = max_radius * Mathf.Cos(redias);
				//yを基準座標のｙから最大範囲までの距離とサインを掛ける
				new_localpos.y = max_radius * Mathf.Sin(redias);
				//スティックの座標に計算しあらたにもとめた座標を格納する
				stick_sprite.transform.localPosition = new_localpos;
			}
			//ベースとスティックの差分を変換用に設定
			stick_state = new Vector2(stick_sprite.transform.localPosition.x / max_radius, stick_sprite.transform.localPosition.y / max_radius);
			
			if(moveval == moves.pos)
				{
					MovePos();	
				}
				
				else if(moveval == moves.rota)
				{
					MoveRot();
				}
				
				else if(moveval == moves.scale)
				{
					MoveScale();	
				}
				
				else if(moveval == moves.none)
				{
				
				}
		}
	}
	//***************************************************
	
	#region move
	//***********************************
	//動かす
	void MovePos()
	{
		// Offsets add up every frame, so full deflection moves stage_object move_speed local units
		// per frame. The xyz axis moves in the x-y plane.
		if(rotaval == axis.xyz)
		{	
			//変わる前の座標値を格納
			float pox = stage_object.transform.localPosition.x;
			float poy = stage_object.transform.localPosition.y;
			float poz = stage_object.transform.localPosition.z;
			//移動後のポジションを設定
			stage_object.transform.localPosition = new Vector3(stick_state.x * move_speed + pox,
			                                                   stick_state.y * move_speed + poy,poz);
		}
		//axi_modeがｘ軸なら
		else if(rotaval == axis.x)
		{
			//変わる前の座標値を格納
			float pox = stage_object.transform.localPosition.x;
			float poy = stage_object.transform.localPosition.y;
			float poz = stage_object.transform.localPosition.z;
			//移動後のポジションを設定
			stage_object.transform.localPosition = new Vector3(stick_state.x * move_speed + pox,
			                                                   poy, poz);
		}
		//それ以外なら
		else
		{
			//変わる前の座標値を格納
			float pox = stage_object.transform.localPosition.x;
			// For axes y, z and board, the stick's vertical drives local z while y stays fixed.
			float poy = stage_object.transform.localPosition.y;
			float poz = stage_object.transform.localPosition.z;
			//移動後のポジションを設定
			stage_object.transform.localPosition = new Vector3(stick_state.x * move_speed + pox, poy,
			                                                   stick_state.y * move_speed + poz);
		}
	}
	//***********************************
	
	//***********************************
	//向きを変える
	void MoveRot()
	{
		
		// Both angles are recomputed from the deflection each frame, so the object keeps turning
		// while the knob is held off-centre.
		float tmp_y = stick_state.y * move_speed;
		//**************
		//ｘの数値を反転
		float tmp_x = -1 * stick_state.x * move_speed;
		//**************
		if(rotaval == axis.xyz)
		{
			//**********
			stage_object.transform.RotateAround(Vector3.right, tmp_y);
			stage_object.transform.RotateAround(Vector3.up, tmp_x);
			//**********
		}
		else if(rotaval == axis.x)
		{
			//**********
			stage_object.transform.RotateAround(Vector3.up, tmp_x);
			//**********
		}
		else if(rotaval == axis.y)
		{
			//**********
			stage_object.transform.RotateAround(Vector3.right, tmp_y);
			//**********
		}
		
		else if(rotaval == axis.z)
		{
			//**********
			stage_object.transform.RotateAround(Vector3.forward, tmp_x);
			//**********
		}		
		
		else if(rotaval == axis.board)
		{
			// Board mode tilts about right for vertical input and about forward for horizontal
			// input.
			stage_object.transform.RotateAround(Vector3.right, tmp_y);
			stage_object.transform.RotateAround(Vector3.forward, tmp_x);
		}
		
		// Every object in stage_objects also turns about forward by the horizontal amount,
		// whatever rotaval is, but only in rotation mode.
		for(int i = 0; i < stage_objects.Count; ++i)
		{
			stage_objects[i].transform.RotateAround(Vector3.forward, tmp_x);
		}
	}
	//***********************************
	
	
	//***********************************
	//大きさを変える
	void MoveScale()
	{

		// Each frame, x and y scale change by deflection times move_speed.
		float pox = stage_object.transform.localScale.x;
		float poy = stage_object.transform.localScale.y;
		float poz = stage_object.transform.localScale.z;
		//変更後の大きさを設定

		//Ｚは何もしないように固定する
		stage_object.transform.localScale = new Vector3(stick_state.x * move_speed + pox,
		                                                stick_state.y * move_speed + poy,
		                                                poz);
	}
	#endregion
	//***********************************
	
	//***********************************
	float CalcRadian(Vector3 from, Vector3 to)
	{
		// Returns the angle in radians of the vector from from to to in the x-y plane, from Atan2,
		// between -π and π. The z component is ignored.
		float dx = to.x - from.x;
		float dy = to.y - from.y;
		
		float rad = Mathf.Atan2(dy, dx);
		
		return rad;
	}
	//***********************************
	//***************************************************
}
