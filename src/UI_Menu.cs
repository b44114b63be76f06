/*
 * Writes the tens and ones digits of stage_num to two menu labels, so stage 12 shows "1" and "2",
 * and toggles the menu root.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour {

    public GameObject obj;
    public GameObject close;
    public UILabel st_num_01;
    public UILabel st_num_10;

    public void Init()
    {
        int num10 = GameManager.stage_num / 10 % 10;
        int num01 = GameManager.stage_num / 1 % 10;
        st_num_01.text = string.Empty + num01;
        st_num_10.text = string.Empty + num10;
    }

    public void MenuChange(bool enable)
    {
        obj.SetActive(enable);
    }
}
