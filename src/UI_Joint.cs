/*
 * Fills the episode joint screen for GameManager.stage_num and sets its title, button and mask
 * anchors from the Purchase_AdOff preference. The episode shows the last two digits, so stage 7
 * gives "Episode : 07" and stage 123 gives "23". subtitle_text and title_text are indexed by the
 * full stage number and must be longer than it. Any preference value other than "On", including
 * the "Off" default, selects the first set of offsets.
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour {

    public GameObject obj;
    public UILabel st_num_01;
    public UILabel st_num_10;
    public UI2DSprite title_anchor;
    public UI2DSprite btn_anchor;
    public UI2DSprite mask_anchor;

    public UILabel episode;
    public UILabel subtitle;
    public UILabel title;
    public string[] subtitle_text;
    public string[] title_text;

    public void Init()
    {
        int num10 = GameManager.stage_num / 10 % 10;
        int num01 = GameManager.stage_num / 1 % 10;
        episode.text = "Episode : " + num10 + num01;
        subtitle.text = subtitle_text[GameManager.stage_num];
        title.text = title_text[GameManager.stage_num];

        string Prefs_Ad = PlayerPrefs.GetString("Purchase_AdOff", "Off");

        if (Prefs_Ad != "On")
        {
            title_anchor.topAnchor.absolute = 412;
            title_anchor.bottomAnchor.absolute = 194;
            btn_anchor.topAnchor.absolute = -212;
            btn_anchor.bottomAnchor.absolute = -536;
            mask_anchor.topAnchor.absolute = 250;
            mask_anchor.bottomAnchor.absolute = -250;
        }
        else
        {
            title_anchor.topAnchor.absolute = 410;
            title_anchor.bottomAnchor.absolute = 192;
            btn_anchor.topAnchor.absolute = -80;
            btn_anchor.bottomAnchor.absolute = -404;
            mask_anchor.topAnchor.absolute = 327;
            mask_anchor.bottomAnchor.absolute = -173;
        }
    }
}
