/*
 * Places close-up views. Each transform UpscreenSet gets for this object becomes a group, and each
 * transform it gets for that group becomes a screen whose starting position is recorded. Show
 * moves a named screen to this object's x and y, keeping its recorded z. Close returns the screen
 * recorded in now_up to its recorded position. Only one screen is tracked as shown at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpscreenManager : MonoBehaviour
{

    //ステージ調査で使うグループ保持用
    public List<UpscreenGroup> up_group = new List<UpscreenGroup>();
    //現在表示しているアップスクリーン
    public string now_up { get; set; }


    //アップスクリーンの初期化（準備）
    public void InitUpscreen()
    {
        now_up = string.Empty;
        // Must run before Show or Close. UpscreenSet rebuilds the groups, so a second call adds none again.
        UpscreenSet();
    }

    //アップスクリーン表示
    private void UpscreenEnable(string _group, string _screen)
    {
        //アップスクリーンの親の位置にアップスクリーンを持ってくる
        float x = this.gameObject.transform.position.x;
        float y = this.gameObject.transform.position.y;

        // A name outside every group yields "none" from GroupCheck and -1 here, and indexing
        // up_group with -1 throws.
        int num = GroupNumCheck(_group);

        List<GameObject> _up = up_group[num].objects;
        List<Vector3> _pos = up_group[num].positions;

        for (int i = 0; i < _up.Count; i++)
        {
            // Screens are matched by GameObject name, and only the first match moves.
            if (_screen == _up[i].name)
            {
                // Keeping the recorded z preserves the screen's depth order.
                _up[i].transform.position = new Vector3(x, y, _pos[i].z);
                break;
            }
        }
    }

    //アップスクリーン非表示
    private void UpscreenDisable(string _group, string _screen)
    {
        //アップスクリーンの居場所（位置）へ持っていく
        int num = -1;
        // The same group lookup as GroupNumCheck, written inline.
        for (int i = 0; i < up_group.Count; i++)
        {
            if (up_group[i].name == _group)
            {
                num = i;
                break;
            }
        }

        List<GameObject> _up = up_group[num].objects;
        List<Vector3> _pos = up_group[num].positions;

        for (int i = 0; i < _up.Count; i++)
        {
            if (_screen == _up[i].name)
            {
                _up[i].transform.position = _pos[i];
                break;
            }
        }
    }

    //アップスクリーンの所属グループ名を返す
    public string GroupCheck(string upscreen_name)
    {
        for (int i = 0; i < up_group.Count; i++)
        {
            List<GameObject> _up = up_group[i].objects;

            for (int j = 0; j < _up.Count; j++)
            {
                if (_up[j].transform.name == upscreen_name)
                {
                    return up_group[i].name;
                }
            }
        }
        // "none" is the sentinel for a screen that belongs to no group.
        return "none";
    }

    //アップスクリーンのグループが何番目に登録されているかを返す
    private int GroupNumCheck(string group_name)
    {
        for (int i = 0; i < up_group.Count; i++)
        {
            if (up_group[i].name == group_name)
            {
                return i;
            }
        }

        //返り値の数に数を増やすと引数のために逐一計算しなくてはならなくなるので、
        //可読性を高めるために-1を返すことにしている
        return -1;
    }

    //アップスクリーンの情報を初期化
    public void UpscreenSet()
    {
        List<Transform> _up_parents = this.transform.GetChildrenWithoutGrandchildren<Transform>();
        // Clearing first means a repeat call rebuilds the groups instead of appending to them.
        up_group.Clear();

        for (int i = 0; i < _up_parents.Count; i++)
        {
            up_group.Add(new UpscreenGroup());
            up_group[i].name = _up_parents[i].name;

            List<Transform> _up_children = _up_parents[i].GetChildrenWithoutGrandchildren<Transform>();
            for (int j = 0; j < _up_children.Count; j++)
            {
                up_group[i].objects.Add(_up_children[j].gameObject);
                // Records the world position at setup time. UpscreenDisable restores exactly this
                // value.
                up_group[i].positions.Add(_up_children[j].position);
            }
        }
    }

    #region 表示切替メソッド

    public void Show(string upscreen_name)
    {
        string _group = GroupCheck(upscreen_name);

        //表示組み込みメソッドを走らせる
        UpscreenEnable(_group, upscreen_name);
        //今のアップスクリーンを変更する
        now_up = upscreen_name;
    }
    public void Close()
    {
        // Requires now_up to name a screen inside a group. With nothing shown, the lookup ends at
        // index -1 and throws.
        string _group = GroupCheck(now_up);

        //非表示組み込みメソッドを走らせる
        UpscreenDisable(_group, now_up);
        //今のアップスクリーンを空にする
        now_up = string.Empty;
    }

    #endregion

    [System.Serializable]
    public class UpscreenGroup
    {
        public string name;
        public List<GameObject> objects = new List<GameObject>();
        public List<Vector3> positions = new List<Vector3>();
    }

}
