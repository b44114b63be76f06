/*
 * Manages the item boxes listed in item_box through parallel per-box lists. item_sprite is the box
 * icon, item_select is the highlight, and box_state holds an item id, or -1 when the box is empty.
 * ItemEnable fills the first box whose icon is hidden, and ItemDisable empties the box holding a
 * given id. ChangeItemState moves the single highlight, updates the large "in use" sprite, and
 * sets item_state to "Item<id>_use" or "Item<id>_up", which EventManager checks. InitItem must run
 * before any other method because it creates the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    //アイテムボックスのスプライトデータ取得用
	public ItemSetting item_setting;
    //再選択時に用いる仮変数
    private int pre_item_state = -1;
    //アイテムボックス状態保持用
    public string item_state;

    //アイテムボックス画像保持用（左上の使用アイテム表⽰用）
    public UISprite btn_item_sprite;
    //アイテムボックス画像保持用（左下の三個）
    public List<UISprite> item_sprite { get; set; }

    //アイテムボックス本体（左下の三個）
    public List<GameObject> item_box = new List<GameObject>();
    //アイテムボックス上選択時に消えるアイテム保持用
    private List<GameObject> item_select { get; set; }

    //アイテムボックス状態保持物
    public List<int> box_state { get; set; }


    //アイテムボックス初期化メソッド
    public void InitItem()
    {
        item_sprite = new List<UISprite>();
        item_select = new List<GameObject>();
        box_state = new List<int>();

        // Every box starts empty: icon hidden, collider off, and state -1.
        for (int i = 0; i < item_box.Count; i++)
        {
            //アイテムボックス取得用
            var box = item_box[i].transform.Find("UseItem").GetComponent<UISprite>();
            // Each box is expected to have children named "UseItem" and "ItemSelect".
            var select = item_box[i].transform.Find("ItemSelect").gameObject;

            //アイテムボックスに情報を登録
            item_sprite.Add(box);
            item_select.Add(select);
            box_state.Add(-1);

            //アイテムボックス空表示
            item_sprite[i].enabled = false;
            //アイテムボックスの判定を消す
            item_box[i].GetComponent<Collider2D>().enabled = false;
            //アイテムボックス使用アイテム表示を消す
            btn_item_sprite.enabled = false;
        }
    }

    //アイテムボックスにアイテムを登録
    public void ItemEnable(int item_num, string use = "on")
    {
        //アイテムが登録される前にその情報が取得されている可能性があるため
        for (int i = 0; i < item_sprite.Count; i++)
        {
            // A box counts as free when its icon is hidden, not when its box_state is -1.
            if (!item_sprite[i].enabled)
            {
                // item_num indexes item_setting.data, so it must be a valid data index.
                string _sprite_name = item_setting.data[item_num].sprite_name;

                //アイテム名をセットする
                box_state[i] = item_num;
                //空いてる箇所にアイテムを表示させる
                item_sprite[i].spriteName = _sprite_name;
                item_sprite[i].enabled = true;
                //アイテムボックスの判定を⾏う
                item_box[i].GetComponent<Collider2D>().enabled = true;

                // "on" selects the new item immediately. Any other value only stores it.
                if (use == "on")
                {
                    //選択時の状態を保存させる
                    ChangeItemState(i, "use");
                    //使用アイテムに表⽰させる
                    btn_item_sprite.spriteName = _sprite_name;
                    btn_item_sprite.enabled = true;
                }
                // Only the first free box is filled.
                return;
            }
        }
        // Reached only when every box is occupied. In that case the item is not stored.
        Debug.Log("その番号のアイテムはデータに存在しません");
    }

    //アイテムの使用
    public void ItemDisable (int item_num)
    {
        //全体のリストからアイテム番号・box_stateと現在の状態を比較
        for (int i = 0; i < box_state.Count; i++)
        {
            // Clears only the first box holding this id, so duplicates in other boxes remain.
            if (box_state[i] == item_num)
            {
                //選択状態を消しておく
                ChangeItemState(i, "none");
                //アイテムボックスの状態をリセット
                box_state[i] = -1;
                //画像を透明にする
                item_sprite[i].enabled = false;
                btn_item_sprite.enabled = false;
                //アイテムの判定を消す
                item_box[i].GetComponent<Collider2D>().enabled = false;
                return;
            }
        }
        Debug.Log("その番号のアイテムはボックスに存在しません");
    }

    public void ChangeItemState(int box_num, string state = "")
    {
        // Looked up before any branch, so box_num must hold a real item id; an id of -1 would
        // index data at -1.
        string _name = item_setting.data[box_state[box_num]].sprite_name;
        //選択状態を消しておく
        for (int i=0; i<item_select.Count; i++) {
            // Clearing every highlight first leaves at most one box highlighted.
            item_select[i].SetActive(false);
        }
        if (state == "none") {
            item_state = string.Empty;
            pre_item_state = -1;
            btn_item_sprite.enabled = false;
        }else if (state == "use") {
            item_state = "Item" + box_state[box_num] + "_use";
            item_select[box_num].SetActive(true);
            pre_item_state = box_num;
            btn_item_sprite.spriteName = _name;
            btn_item_sprite.enabled = true;
        }
        else if (state == "up") {
            item_state = "Item" + box_state[box_num] + "_up";
            item_select[box_num].SetActive(true);
            pre_item_state = box_num;
            btn_item_sprite.spriteName = _name;
            btn_item_sprite.enabled = true;
        }
        else if (pre_item_state != box_num) {
            item_state = "Item" + box_state[box_num] + "_use";
            item_select[box_num].SetActive(true);
            pre_item_state = box_num;
            btn_item_sprite.spriteName = _name;
            btn_item_sprite.enabled = true;
        } else if (pre_item_state == box_num) {
            item_state = "Item" + box_state[box_num] + "_up";
            item_select[box_num].SetActive(true);
            pre_item_state = box_num;
            btn_item_sprite.spriteName = _name;
            btn_item_sprite.enabled = true;
        }
    }
}
