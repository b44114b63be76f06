/*
 * Positions and fades the top and bottom toolbars. Init reads offsets from PlayerPrefs and moves
 * both bars on phones but only the bottom bar on tablets. ToolbarFade starts the two ImageFade
 * coroutines together and then waits the same time, and ToolbarFadeReset resets both.
 */
using UnityEngine;
using System.Collections;

public class UI_Toolbar : MonoBehaviour
{
    [System.Serializable]
    public struct TopToolbar
    {
        public GameObject obj;
        public GameObject backarrow;
        public GameObject stagelabel;
        public GameObject dianum;
        public GameObject top_gradation;
    }
    public TopToolbar top;

    [System.Serializable]
    public struct BottomToolbar
    {
        public GameObject obj;
        public GameObject help;
        public GameObject stick;
        public GameObject hint;
        public GameObject bottom_gradation;
    }
    public BottomToolbar bottom;

    public void Init()
    {
        int Prefs_top = PlayerPrefs.GetInt("tool_top", 100);
        int Prefs_bottom = PlayerPrefs.GetInt("tool_bottom", 100);
        int Prefs_bottom_ipad = PlayerPrefs.GetInt("tool_bottom_ipad", 80);

        UI2DSprite top_edit = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite bottom_edit = bottom.obj.GetComponent<UI2DSprite>();

        // Each bar keeps a fixed height and only shifts: with the default 100 the top bar spans
        // -100 to -204 (104 high) and the bottom bar 100 to 310 (210 high), while a tablet with
        // the default 80 gets 80 to 560.
        if (!DeviceInfo.IsTablet)
        {
            top_edit.topAnchor.absolute = 0 - Prefs_top;
            top_edit.bottomAnchor.absolute = -104 - Prefs_top;
            bottom_edit.topAnchor.absolute = 210 + Prefs_bottom;
            bottom_edit.bottomAnchor.absolute = 0 + Prefs_bottom;
        }
        else
        {
            bottom_edit.topAnchor.absolute = 480  + Prefs_bottom_ipad;
            bottom_edit.bottomAnchor.absolute = 0 + Prefs_bottom_ipad;
        }
    }

    public IEnumerator ToolbarFade(string fade,float time)
    {
        ImageFade top_fade = top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = bottom.obj.GetComponent<ImageFade>();

        // Only "fade_in" and "fade_out" are handled; any other string returns at once without
        // fading.
        if (fade == "fade_in")
        {
            StartCoroutine(top_fade.FadeStart(time));
            StartCoroutine(bottom_fade.FadeStart(time));
            yield return new WaitForSeconds(time);
        }
        else if (fade == "fade_out")
        {
            StartCoroutine(top_fade.FadeReverse(time));
            StartCoroutine(bottom_fade.FadeReverse(time));
            yield return new WaitForSeconds(time);
        }
    }

    public void ToolbarFadeReset()
    {
        ImageFade top_fade = top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = bottom.obj.GetComponent<ImageFade>();

        top_fade.FadeReset();
        bottom_fade.FadeReset();
    }
}
