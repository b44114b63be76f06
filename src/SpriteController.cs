/*
 * Swaps the SpriteRenderer's sprite by name or by index from the sprite list, and reports the
 * current one. Awake caches the names in a list parallel to sprite, so the list must not change
 * after Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteController : MonoBehaviour {

    public List<Sprite> sprite;

    private SpriteRenderer myself;

    /// <summary>
    /// Inside this class, name refers to this list and hides the object's own name property.
    /// </summary>
    private List<string> name = new List<string>();

	void Awake () 
    {
        // 自身の取得
        myself = this.GetComponent<SpriteRenderer>();

        // スプライトの名前を登録
        for (int i = 0; i < sprite.Count; ++i)
        {
            name.Add(sprite[i].name);
        }
	}

    /// <summary>
    /// スプライトを名前指定して変更
    /// （引数はスプライトの名前を入れる）
    /// </summary>
    /// <param name="spritename"></param>
    public void Change(string spritename)
    {
        // スプライトの名前から番号を取得
        for (int i = 0; i < sprite.Count; ++i)
        {
            // With duplicate names, the first match wins.
            if (name[i] == spritename) 
            {
                myself.sprite = sprite[i];
                return;
            }
        }

        // An unknown name only logs; the sprite is left unchanged.
        Debug.Log("Error: " + spritename + " is not.");
    }

    /// <summary>
    /// スプライトを番号指定して変更
    /// （0スタートで）
    /// </summary>
    /// <param name="num"></param>
    public void ChangeNum(int num)
    {
        // No bounds check: an index outside 0..Count-1 throws ArgumentOutOfRangeException.
        myself.sprite = sprite[num];
    }

        /// <summary>
        /// 現在のスプライトスプライトの名前を取得
        /// </summary>
    /// <returns></returns>
    public string GetNowSprite()
    {
        return myself.sprite.name;
    }

    /// <summary>
    /// 現在のスプライトの番号を取得
    /// </summary>
    /// <returns></returns>
    public int GetNowSpriteNum()
    {
        for (int i = 0; i < sprite.Count; ++i)
        {
            // Matches by name, so a sprite from outside the list that shares a listed name still
            // returns that index; -1 means no listed name matches.
            if (name[i] == myself.sprite.name)
            {
                return i;
            }
        }

        return -1;
    }
}
