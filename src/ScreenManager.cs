/*
 * Tracks which background in screen_set is centred, using the indices now_staget and prev_staget.
 * A move swaps two screens: the new one takes center_pos, and the previous one takes the position
 * the new one had.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    //ステージごとのゲームにおける大きな背景
    public List<GameObject> screen_set;
    //screenの名称管理とか（orスクリーンの構成要素）*not use*
    public List<string> screen_name;
	public GameObject blocker;

	//基本真ん中に来るスクリーンの位置
	private Vector3 center_pos { get; set; }
    //現在表示されているスクリーンの判別
    public int now_staget { get; set; }
    //前回表示されていたスクリーンの判別
    public int prev_staget { get; set; }

    //スクリーン初期化メソッド
    public void InitScreen()
    {
        // Captured from screen_set[0], so screen 0 must be the centred one when InitScreen runs.
        center_pos = screen_set[0].transform.localPosition;
        now_staget = 0;
    }

    //スクリーン移動メソッド
    public void ScreenMove(string stagename)
    {
        // Maps "Screen_00" to "Screen_12" onto indices 0 to 12. An unrecognised name leaves both
        // indices as they were.
        switch (stagename)
        {
            case "Screen_00":
                prev_staget = now_staget;
                now_staget = 0;
                break;
            case "Screen_01":
                prev_staget = now_staget;
                now_staget = 1;
                break;
            case "Screen_02":
                prev_staget = now_staget;
                now_staget = 2;
                break;
            case "Screen_03":
                prev_staget = now_staget;
                now_staget = 3;
                break;
            case "Screen_04":
                prev_staget = now_staget;
                now_staget = 4;
                break;
            case "Screen_05":
                prev_staget = now_staget;
                now_staget = 5;
                break;
            case "Screen_06":
                prev_staget = now_staget;
                now_staget = 6;
                break;
            case "Screen_07":
                prev_staget = now_staget;
                now_staget = 7;
                break;
            case "Screen_08":
                prev_staget = now_staget;
                now_staget = 8;
                break;
            case "Screen_09":
                prev_staget = now_staget;
                now_staget = 9;
                break;
            case "Screen_10":
                prev_staget = now_staget;
                now_staget = 10;
                break;
            case "Screen_11":
                prev_staget = now_staget;
                now_staget = 11;
                break;
            case "Screen_12":
                prev_staget = now_staget;
                now_staget = 12;
                break;
        }
        // For example, with screen 0 centred and a move to "Screen_03", screen 0 goes to screen
        // 3's old position and screen 3 goes to the centre. screen_set must contain every index
        // used.
        Vector3 _pos = screen_set[now_staget].transform.localPosition;
        screen_set[prev_staget].transform.localPosition = _pos;
        screen_set[now_staget].transform.localPosition = center_pos;
    }
}
