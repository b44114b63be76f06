/*
 * Serves as the single entry point that buttons and stage scripts call into. Init caches the other
 * managers from GameManager. After that, location moves go to ScreenManager, close-up views go to
 * UpscreenManager, dialogue goes to the UI text and character parts, item actions go to
 * ItemManager, and fades and scene loads go through the UI fade and SceneManager. Investigation
 * state is a stack in look_data: LookShow pushes, LookChange replaces the top, LookBack pops back
 * to the entry below, and LookClose empties it. text_pointer is the current line inside the top
 * entry's text event and is shared by TextShow, TextChange and TextClose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class EventManager : MonoBehaviour
{
    //マネージャー格納用変数
    private GameManager game;
    private UIManager ui;
    private ScreenManager screen;
    private UpscreenManager up_screen;
    private ItemManager item;

    //場所調査用データ保存変数
    public List<LookData> look_data { get; set; }
    /// <summary>
    /// Index into text_event.parameters for the line being shown. It is reset to 0 by TextShow
    /// (default) and TextClose, and advanced by TextChange.
    /// </summary>
    public int text_pointer { get; set; } //テキストに用いる現在のポインタ

    /// <summary>
    /// Must run before any other method here, because it caches the managers from GameManager. The
    /// UI is initialised before the screen. GameManager.Awake calls this in stage scenes; the title,
    /// tutorial and result managers call it themselves.
    /// </summary>
    public void Init()
    {
        game = GetComponent<GameManager>();
        ui = game.ui;
        screen = game.screen;
        up_screen = game.up_screen;
        item = game.item;
        look_data = new List<LookData>();
        ui.InitUI();
        screen.InitScreen();
    }

    #region 各インターフェース機能

    //場所ワープ
    public void LocationWarp(string location_name)
    {
        UI_Toolbar.TopToolbar _top = ui.tool.top;
        // ScreenMove only recognises the names "Screen_00" to "Screen_12". Any other name leaves
        // the current screen index as it was.
        screen.ScreenMove(location_name);
    }

    //場所移動矢印（左）
    public void LocationMoveLeft()
    {
        LocationMove("left");
    }

    //場所移動矢印（右）
    public void LocationMoveRight()
    {
        LocationMove("right");
    }

    //場所調査看板を表示
    public void LocationBtnShow()
    {
        Debug.Log("aaaaaa");
    }

    //場所調査看板を消す
    public void LocationBtnClose()
    {
    }

    //調査UI表示
    public void LookShow(string upscreen_name, TextEvent text_event, int text_num = -1)
    {
        // LookData is a struct, so both fields must be assigned before the value can be added to
        // the list.
        LookData _lookd;
        _lookd.upscreen_name = upscreen_name;
        _lookd.text_event = text_event;
        look_data.Add(_lookd);
        UpscreenShow(upscreen_name);
        TextShow(text_event, text_num);
    }

    //調査UI変更
    public void LookChange(string upscreen_name, TextEvent text_event)
    {
        // The list indexer returns a copy of the struct, so the edited copy must be written back
        // at the same index or the change is lost.
        LookData _lookd = look_data[look_data.Count - 1];
        _lookd.upscreen_name = upscreen_name;
        _lookd.text_event = text_event;
        look_data[look_data.Count - 1] = _lookd;
        UpscreenChange(upscreen_name);
        TextShow(text_event);
    }

    //調査UI戻る
    public void LookBack()
    {
        // With only one entry there is nothing below to return to, and index Count - 2 would be
        // -1, so going back closes the investigation instead.
        if (look_data.Count == 1)
        {
            LookClose();
            return;
        }

        LookData _lookd = look_data[look_data.Count - 2];
        UpscreenChange(_lookd.upscreen_name);
        TextShow(_lookd.text_event);
        look_data.RemoveAt(look_data.Count - 1);
    }

    //調査UI終了
    public void LookClose()
    {
        // Clears the stack first, then hides whatever close-up is recorded in up_screen.now_up.
        look_data.Clear();
        UpscreenClose();
        TextClose();
    }

    //調査上画面表示
    public void UpscreenShow(string upscreen_name)
    {
        up_screen.Show(upscreen_name);
    }

    //調査上画面変更
    public void UpscreenChange(string upscreen_name)
    {
        // Closing first keeps exactly one close-up at the shown position, since Close acts on the
        // screen recorded in now_up.
        up_screen.Close();
        up_screen.Show(upscreen_name);
    }

    //調査上画面終了
    public void UpscreenClose()
    {
        up_screen.Close();
    }

    //テキスト表示
    public void TextShow(TextEvent text_event, int text_num = -1)
    {
        // -1 means "start from the first line". Any other value is used directly as an index into
        // text_event.parameters by SetText, so it must be within range.
        if (text_num == -1) {
            text_pointer = 0;
        } else {
            text_pointer = text_num;
        }
        // The coroutine is started but not awaited, so this method returns before the text has
        // finished displaying.
        StartCoroutine(SetText(text_event, text_pointer));
    }

    //テキスト変更
    public void TextChange()
    {
        // Advances only once the current line has finished displaying. Otherwise SetText runs
        // again with the same index.
        if (ui.text.text_completed)
        {
            text_pointer++;
        }
        // Always continues the text event of the top look_data entry, so a LookShow or LookChange
        // must have come first.
        TextEvent _text_event = look_data[look_data.Count - 1].text_event;
        StartCoroutine(SetText(_text_event, text_pointer));
    }

    //テキスト終了
    public void TextClose()
    {
        text_pointer = 0;
        ui.chara.CharacterHide("all");
    }

    //アイテム獲得
    public void ItemGet(int item_num, string use = "on")
    {
        // With use "on", ItemManager also selects the new item straight away.
        item.ItemEnable(item_num, use);
    }

    //アイテム状態を返す
    public string ItemState()
    {
        return item.item_state;
    }

    //アイテム選択
    public void ItemSelect(int item_num)
    {
        // With no state given, this toggles: the first tap on a box gives "Item<id>_use", and a
        // further tap on the same box gives "Item<id>_up". Only the "_up" state opens a close-up.
        item.ChangeItemState(item_num);

        if (item.item_state.Contains("_up"))
        {
            // item_num here is a box index, not an item id. The close-up is named after that box's
            // atlas sprite name.
            string _name = item.item_sprite[item_num].GetAtlasSprite().name; 
            // If an item close-up is already open, it is swapped rather than a second one being
            // shown.
            if (up_screen.now_up.Contains("item"))
            {
                UpscreenChange(_name);
            }
            else
            {
                UpscreenShow(_name);
            }
            UILabel _label = ui.text.text_labels;
            // box_state maps the box index to its item id, and that id selects the description
            // text shown in the text label.
            string _text = item.item_setting.data[item.box_state[item_num]].text;
            _label.text = _text;
        }
    } 

    //アイテム使用
    public void ItemUse(int item_num)
    {
        // Takes an item id, unlike ItemSelect. ItemDisable searches the boxes for that id.
        item.ItemDisable(item_num);
    }

    //メニュー表示
    public void MenuShow()
    {
        //ブロッカースクリーンを出す
        screen.blocker.SetActive(true);

        //メニューのフェードを開始
        ui.menu.MenuChange(true);   
    }

    //メニュー終了
    public void MenuClose()
    {
        //ブロッカースクリーンを消す
        screen.blocker.SetActive(false);

        //メニューのフェードを終了
        ui.menu.MenuChange(false);
    }

    //メイン画面フェードイン
    public IEnumerator MainFadeIn(float time)
    {
        // The blocker stops input during the fade and is lifted only after the fade coroutine
        // finishes.
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(time));
        screen.blocker.SetActive(false);
    }

    //メイン画面フェードアウト
    public IEnumerator MainFadeOut(float time)
    {
        // The blocker is left active because this fade comes right before a scene load in
        // SceneMove.
        screen.blocker.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeOut(time));
    }

    //メイン画面フェードを元に戻す
    public void MainFadeReset()
    {
        ui.fade.FadeReset();
    }

    //ツールバーを出す
    public IEnumerator ToolFadeIn(float time)
    {
        yield return StartCoroutine(ui.tool.ToolbarFade("fade_in", time));
    }

    //ツールバーを消す
    public IEnumerator ToolFadeOut(float time)
    {
        yield return StartCoroutine(ui.tool.ToolbarFade("fade_out", time));
    }

    //ツールバーを元に戻す
    public void ToolFadeReset()
    {
        ui.tool.ToolbarFadeReset();
    }

    //クリア要素（場所画像含む）をすべて出す
    public IEnumerator PreStageClear()
    {
        // The toolbar's reverse fade is started without waiting. The fixed 3-second wait matches
        // the 3.0f passed to FadeReverse.
        ui.clear.obj.SetActive(true);
        var top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
        StartCoroutine(top_fade.FadeReverse(3.0f));
        ui.clear.back.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForSeconds(3.0f);
    }

    //クリア要素（場所画像含む）をすべて出す
    public IEnumerator StageClear()
    {
		// The clear button's collider is enabled only after the 3-second wait, so it cannot be
		// tapped while its alpha tween is still playing.
		ui.clear.back.GetComponent<Collider2D>().enabled = true;
        ui.tool.bottom.obj.GetComponent<TweenAlpha>().PlayForward();
        ui.clear.btn_clear.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(3.0f);
		ui.clear.btn_clear.GetComponent<Collider2D>().enabled = true;
    }

    //シーン移動
    public IEnumerator SceneMove(string scene_name)
    {

        //最後にフェードアウト処理
        yield return StartCoroutine(MainFadeOut(2.0f));
        // Scene loading happens only after the 2-second fade-out has finished.
        switch (scene_name)
        {
            case "Title" : 
                SceneManager.LoadScene("Title"); break;
            case "Select":
                SceneManager.LoadScene("StageSelect"); break;
            case "Tutorial":
                SceneManager.LoadScene("Tutorial"); break;
            case "Result":
                SceneManager.LoadScene("Result"); break;
            case "Next":
                //次のステージ取得
                int nextnum = GameManager.stage_num;
                nextnum++;

                // Keeps only the tens and ones digits to build a two-digit name. For example,
                // stage 9 becomes 10, loading "Stage10"; stage 3 becomes 4, loading "Stage04"; and
                // 100 would give "Stage00".
                int nextNum10 = nextnum / 10 % 10;
                int nextNum01 = nextnum / 1 % 10;

                SceneManager.LoadScene("Stage" + nextNum10 + "" + nextNum01); break;
            case "Stage01":
                SceneManager.LoadScene("Stage01"); break;
            default :
                // Strips "Stage" and reformats the number to two digits, so "Stage7" loads
                // "Stage07". A remainder that is not numeric makes int.Parse throw
                // FormatException.
                int num = int.Parse(scene_name.Replace("Stage", string.Empty));
                int Num10 = num / 10 % 10;
                int Num01 = num / 1 % 10;

                SceneManager.LoadScene("Stage" + Num10 + "" + Num01); break;
        }
    }

    //Tapボタン
    public void TapBtnAction()
    {
        // Passes the current text's gimmick string to GameManager.TapBtnAction, which stage
        // subclasses may override.
        game.TapBtnAction(ui.text.text_gimmic);
    }

    //BACKボタン
    public void BackBtnAction()
    {
        game.BackBtnAction();
    }

    //scene上の全体操作を封じ込める
    public void ScreenActive(bool enable)
    {
        // The flag is inverted: enable true hides the blocker and allows input.
        screen.blocker.SetActive(!enable);
    }

    //各種ボタン（左、右、場所調査文字、使用など）操作を封じ込める
    public void BtnActionActive(bool enable)
    {
        return;
    }

    //場所移動ボタン操作を封じ込める
    public void BtnMoveActive(bool enable)
    {
        return;
    }

    //場所調査看板表示
    public void WindowShow()
    {
        return;
    }

    //場所調査看板終了
    public void WindowClose()
    {
        return;
    }

    //場所調査看板変更
    public void WindowChange()
    {
        return;
    }

    //アイテム枠表示
    public void ItemWindowShow()
    {
        return;
    }

    //アイテム枠終了
    public void ItemWindowClose()
    {
        return;
    }

	//キャラトーク
	public void TalkWindow()
	{
		// Delegates to GameManager.StageTalk, which is virtual and empty in the base class.
		game.StageTalk();
	}
    #endregion

    #region プライベートメソッド
    //ステージ移動
    private void LocationMove(string move_direction)
    {
        // Screens 0 to 7 are stepped through arithmetically with the "Screen_0" prefix. Screens 8,
        // 9 and 10 are linked explicitly: left from 8 goes to 9 and right from 8 goes to 10, while
        // right from 9 and left from 10 both return to 8.
        int _now_staget = screen.now_staget;
        if (move_direction == "left")
        {
            if (_now_staget == 8)
            {
                LocationWarp("Screen_09");
            }
            else if (_now_staget == 10)
            {
                LocationWarp("Screen_08");
            }
            else
            {
                // For example, from screen 3 this gives "Screen_02". From screen 0 it gives
                // "Screen_0-1", which ScreenMove does not match, so the screen stays put.
                LocationWarp("Screen_0" + (_now_staget - 1));
            }
        }

        if (move_direction == "right")
        {
            if (_now_staget == 8)
            {
                LocationWarp("Screen_10");
            }
            else if (_now_staget == 9)
            {
                LocationWarp("Screen_08");
            }
            else
            {
                LocationWarp("Screen_0" + (_now_staget + 1));
            }
        }
    }

    //テキスト配置
	private IEnumerator SetText(TextEvent text_event, int text_num)
		{
			UILabel _label = ui.text.text_labels;

			// The character and placement come from the same parameter entry that TextProcess will
			// display.
			SelectCharacter _chara_name = text_event.parameters[text_num].character;
			SelectSituation _situation = text_event.parameters[text_num].situation;

			TextCharacter(_chara_name, _situation);

			yield return StartCoroutine(ui.text.TextProcess(_label, text_event, text_num));
		}

    //テキスト時のキャラ表示処理
		private void TextCharacter(SelectCharacter select_chara, SelectSituation select_situ)
		{
			string _chara_name = string.Empty;

			// System and Unknown speakers clear every character slot, while Event leaves the
			// current characters untouched.
			if(select_chara == SelectCharacter.System)
				{
					ui.chara.CharacterHide("all");
					return;
				}
			else if(select_chara == SelectCharacter.Event)
				{
					return;
				}
			else if(select_chara == SelectCharacter.Unknown)
				{
					ui.chara.CharacterHide("all");
					return;
				}

			// TextOnly and the Single_* cases clear all slots. The Multi_* cases clear only their
			// own slot, so characters in the other slots stay visible. The enum member name is
			// passed as the character key.
			switch(select_situ)
				{
					case SelectSituation.TextOnly: 
						ui.chara.CharacterHide("all");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "TextOnly"); 
						break;
					case SelectSituation.Single_Left: 
						ui.chara.CharacterHide("all");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Left"); 
						break;
					case SelectSituation.Single_Right: 
						ui.chara.CharacterHide("all");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Right"); 
						break;
					case SelectSituation.Single_Center: 
						ui.chara.CharacterHide("all");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Center"); 
						break;
					case SelectSituation.Multi_Left: 
						ui.chara.CharacterHide("left");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Left"); 
						break;
					case SelectSituation.Multi_Right: 
						ui.chara.CharacterHide("right");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Right"); 
						break;
					case SelectSituation.Multi_Center: 
						ui.chara.CharacterHide("center");
						_chara_name = ui.chara.CharacterShow(select_chara.ToString(), "Center"); 
						break;
				}
		}
    #endregion

    #region プロパティ
    /// <summary>
    /// A value type, so reading it from look_data gives a copy; see LookChange.
    /// </summary>
    public struct LookData
    {
        public string upscreen_name;
        public TextEvent text_event;
    }
    #endregion
}
