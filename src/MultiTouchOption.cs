/*
 * Keeps, for each finger index, the name and screen position of the 3D object that a main-camera
 * ray hit when that finger went down. Other scripts can look up which finger touches a given
 * object through CheckTouchObject.
 */
using UnityEngine;

public class MultiTouchOption : MonoBehaviour
{
	/// <summary>
	/// The arrays are indexed by the touch index, so an eleventh finger throws
	/// IndexOutOfRangeException. Unused slots start null, not empty.
	/// </summary>
	public string[] touch_names = new string[10]; //タッチ数の上限数10、触ったオブジェクトの名前たち
	public Vector2[] touch_positions = new Vector2[10]; //最後にタッチした場所

	void Update()
	{
		//タッチがあったら
		if (0 < Input.touchCount)
		{
			//タッチ数だけループ
			for (int i = 0; i < Input.touchCount; i++)
			{
				//タッチ情報をコピー
				Touch t = Input.GetTouch(i);

				Ray ray = Camera.main.ScreenPointToRay(t.position);
				RaycastHit hit = new RaycastHit();

				//タッチした瞬間だったら
				if (t.phase == TouchPhase.Began)
				{
					//rayを投射してhitがぶつかったかどうか、どこにぶつかったか
					if (Physics.Raycast(ray, out hit, Mathf.Infinity))
					{
						//タッチしたオブジェクトの名前
						touch_names[i] = hit.transform.name;
						touch_positions[i] = t.position;
					}
				}
				else if (t.phase == TouchPhase.Ended)
				{
					touch_names[i] = string.Empty; //指を離したらからにする
					touch_positions[i] = new Vector2(0, 0);
				}
				else
				{
					// A moving or stationary finger keeps its recorded name while its ray hits
					// anything, even a different object.
					if (!Physics.Raycast(ray, out hit, Mathf.Infinity)) //オブジェクト以外をタッチしたらからにする
					{
						touch_names[i] = string.Empty;
						touch_positions[i] = new Vector2(0, 0);
					}
				}
			}
		}
	}

	//指示したオブジェクトをタッチしてる指のインデックスを返す
	public int CheckTouchObject(string obj_name)
	{
		for (int i = 0; i < touch_names.Length; i++)
		{
			if (touch_names[i] == obj_name)
			{
				return i;
			}
		}

		// -1 means no finger currently holds that name.
		return -1;
	}
}
