/*
 * Turns a touch or mouse drag on a knob sprite into a stick vector and applies it each frame to
 * stage_object's position, rotation or scale. The knob's offset is clamped to a circle and divided
 * by that circle's radius, which gives _position. While simulate is true, MultiTouch runs first in
 * Update and picks which finger drives the knob (touch_num, stick_use), and Move then reads that
 * finger. While simulate is false, the GoMouse handlers toggle stick_use and Move follows the
 * mouse. Awake leaves simulate true, so the mouse handlers do nothing unless it is cleared later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class JoyStick3 : MonoBehaviour
{
	/// <summary>
	/// The knob's travel is a quarter of the back sprite's height; a height of 200 gives _maxRadius
	/// 50.
	/// </summary>
	private const float MAX_RADIUS_RATE = 0.25f;
	public Camera AttachGUICamera;
	public GameObject AttachJoyStickSprite;
	public GameObject AttachJoyStickBackSprite;

	/// <summary>
	/// Gates Move: when it is false, no stick vector is computed and the targets are left alone.
	/// </summary>
	private bool stick_use;

	private Vector2 _position;
	private float _maxRadius;

	public GameObject stage_object;

	public List<GameObject> stage_objects = new List<GameObject>();
	/// <summary>
	/// Index into Input.touches of the finger over this stick, or -1 when there is none.
	/// </summary>
	private int touch_num = -1;

	public float move_speed;

	public moves moveval;
	public axis rotaval;

	public Vector3 limitmax;
	public Vector3 limitmin;

	//マルチ対応の変数
	public bool simulate;

	public enum moves
	{
		pos,//位置
		rota,//回転
		scale,//拡縮
	};

	public enum axis
	{
		x,
		y,
		z,
		xyz,
		board,
	};

	void Awake()
	{
		simulate = false;
		simulate = true;

		_position = Vector2.zero;
		// Needs a UI2DSprite on the back sprite; a zero height makes the divisions in Move produce
		// infinite or NaN values.
		_maxRadius = AttachJoyStickBackSprite.GetComponent<UI2DSprite>().height * MAX_RADIUS_RATE;
	}

	void Update()
	{
		//マルチ対応
		if (simulate)
		{
			MultiTouch();
		}

		Move();
	}

	//ボタン操作全般
	public void GoMouseDown()
	{
		if (!simulate)
		{
			stick_use = true;
			AttachJoyStickSprite.transform.position = Vector3.zero;
		}
	}

	public void GoMouseUp()
	{
		if (!simulate)
		{
			stick_use = false;
			_position = Vector2.zero;
			AttachJoyStickSprite.transform.localPosition = Vector3.zero;
		}
	}

	public void GoMouseExit()
	{
		if (!simulate)
		{
			stick_use = false;
		}
	}

	//ジョイスティック移動処理
	private void Move()
	{
		Vector3 touch_pos = new Vector3(0f, 0f, 0f);

		if (simulate)
		{
			// Fingers can lift between frames without an Ended phase being seen, so the length
			// check stops touch_num from indexing past the current touches.
			if (stick_use == false || Input.touches.Length <= touch_num)
			{
				return;
			}

			touch_pos = AttachGUICamera.ScreenToWorldPoint(Input.touches[touch_num].position);
		}
		else
		{
			if (stick_use == false)
			{
				return;
			}

			touch_pos = AttachGUICamera.ScreenToWorldPoint(Input.mousePosition);
		}


		AttachJoyStickSprite.transform.position = touch_pos;

		// The knob's local position is measured from its parent's origin, so the parent's origin
		// serves as the stick's centre.
		float _distance = Vector3.Distance(Vector3.zero, AttachJoyStickSprite.transform.localPosition);

		// Pulls an over-long offset back onto the rim in the same direction: with radius 50,
		// offset (60,80) is 100 long, its angle is atan2(80,60), and it becomes (30,40).
		if (_distance > _maxRadius)
		{
			float _radian = CalcRadian(Vector3.zero, AttachJoyStickSprite.transform.localPosition);
			Vector3 _pos = Vector3.zero;
			_pos.x = _maxRadius * Mathf.Cos(_radian);
			_pos.y = _maxRadius * Mathf.Sin(_radian);
			AttachJoyStickSprite.transform.localPosition = _pos;
		}

		// Each component falls in -1..1; (30,40) with radius 50 gives (0.6,0.8).
		_position = new Vector2(AttachJoyStickSprite.transform.localPosition.x / _maxRadius, AttachJoyStickSprite.transform.localPosition.y / _maxRadius);

		if (moveval == moves.pos)
		{
			MovePos();
		}
		else if (moveval == moves.rota)
		{
			MoveRot();
		}
		else if (moveval == moves.scale)
		{
			MoveScale();
		}
	}

	float CalcRadian(Vector3 from, Vector3 to)
	{
		float _x = to.x - from.x;
		float _y = to.y - from.y;
		float radian = Mathf.Atan2(_y, _x);
		return radian;
	}


	/// <summary>
	/// Adds move_speed times the stick vector every frame, without Time.deltaTime; speed 0.1 with
	/// (0.6,0.8) moves the object 0.06 and 0.08 per frame.
	/// </summary>
	void MovePos()
	{
		if (rotaval == axis.xyz)
		{
			float before_x = stage_object.transform.localPosition.x;
			float before_y = stage_object.transform.localPosition.y;
			float before_z = stage_object.transform.localPosition.z;

			stage_object.transform.localPosition = new Vector3((_position.x * move_speed) + before_x, (_position.y * move_speed) + before_y, before_z);
		}
		else
		{
			float before_x = stage_object.transform.localPosition.x;
			float before_y = stage_object.transform.localPosition.y;
			float before_z = stage_object.transform.localPosition.z;

			stage_object.transform.localPosition = new Vector3((_position.x * move_speed) + before_x, before_y, (_position.y * move_speed) + before_z);
		}
	}

	void MoveRot()
	{
		float up_down = _position.y * move_speed;
		// Negated so that pushing the stick right turns the object the opposite way about its
		// axis.
		float left_right = -1f * _position.x * move_speed;

		if (rotaval == axis.xyz)
		{
			stage_object.transform.RotateAround(Vector3.right, up_down);
			stage_object.transform.RotateAround(Vector3.up, left_right);
		}
		else if (rotaval == axis.x)
		{
			stage_object.transform.RotateAround(Vector3.up, left_right);
		}
		else if (rotaval == axis.y)
		{
			stage_object.transform.RotateAround(Vector3.right, up_down);
		}
		else if (rotaval == axis.z)
		{
			stage_object.transform.RotateAround(Vector3.forward, left_right);
		}
		else if (rotaval == axis.board)
		{
			stage_object.transform.RotateAround(Vector3.left, up_down);
			stage_object.transform.RotateAround(Vector3.forward, left_right);
		}


		// Each element of stage_objects spins about forward by left_right whatever rotaval is, and
		// none of them may be null.
		for(int i = 0; i < stage_objects.Count; i++)
		{
			stage_objects[i].transform.RotateAround(Vector3.forward, left_right);
		}
	}

	void MoveScale()
	{
		float before_x = stage_object.transform.localScale.x;
		float before_y = stage_object.transform.localScale.y;
		float before_z = stage_object.transform.localScale.z;

		// The stick's x and y are added to the scale's x and y; z is kept.
		stage_object.transform.localScale = new Vector3((_position.x * move_speed) + before_x, (_position.y * move_speed) + before_y, before_z);
	}




	//マルチ対応
	void MultiTouch()
	{
		//タッチがあったら
		if (0 < Input.touchCount)
		{
			//タッチ数だけループ
			for (int i = 0; i < Input.touchCount; i++)
			{
				//タッチ情報をコピー
				Touch t = Input.GetTouch(i);

				Camera cam = AttachGUICamera.GetComponent<Camera>();
				Vector3 worldPoint = cam.ScreenToWorldPoint(t.position);

				Collider2D col2d = Physics2D.OverlapPoint(worldPoint);

				// The first finger whose point overlaps a 2D collider with the same name as this
				// object wins.
				if (col2d && col2d.transform.name == this.transform.name)
				{
					touch_num = i;

					//タッチした瞬間だったら
					if (t.phase == TouchPhase.Began)
					{
						// Move, later in the same Update, overwrites this with the finger's
						// position.
						AttachJoyStickSprite.transform.position = Vector3.zero;
						stick_use = true;
					}

					if (t.phase == TouchPhase.Ended)
					{
						stick_use = false;
						touch_num = -1;
						_position = Vector2.zero;
						AttachJoyStickSprite.transform.localPosition = Vector3.zero;
					}

					return;
				}
			}

			// Fingers are down but none is on the stick, as when a finger slides off, so the knob
			// is recentred and released.
			stick_use = false;
			touch_num = -1;
			_position = Vector2.zero;
			AttachJoyStickSprite.transform.localPosition = Vector3.zero;
		}
	}
}
