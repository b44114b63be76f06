/*
 * Shows, hides and highlights character portraits; each entry in setting holds up to three slot
 * sprites, a display name and a lookup tag. CharacterShow enables one slot for a tag and then
 * calls CharacterSpot, which dims every portrait and relights that tag's ones, so the portrait
 * just shown is at full alpha. CharacterHide only toggles enabled and leaves alpha as it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Character : MonoBehaviour {

    /// <summary>
    /// Any slot may be left null, and each method skips null slots. List&lt;Character&gt; returns a
    /// copy of the struct, so writes through setting[i] only reach the referenced sprite
    /// components, never name or tag.
    /// </summary>
    [System.Serializable]
    public struct Character
    {
        public UI2DSprite left;
        public UI2DSprite right;
        public UI2DSprite center;
        public string name;
        public string tag;
    }
    public List<Character> setting;

    /// <summary>
    /// Returns the name of the first entry whose tag matches and whose requested slot sprite
    /// exists; "TextOnly" returns the name without showing anything. If that slot is null or the
    /// situation is unknown, the search goes on to later entries with the same tag, and
    /// string.Empty comes back when none qualifies.
    /// </summary>
    public string CharacterShow(string tag_name, string situation)
    {
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].tag == tag_name)
            {
                if(situation == "TextOnly")
                {
                    return setting[i].name;
                }
                if (situation == "Left")
                {
                    if (setting[i].left != null)
                    {
                        setting[i].left.enabled = true;
                        CharacterSpot(tag_name);
                        return setting[i].name;
                    }
                }
                if (situation == "Right")
                {
                    if (setting[i].right != null)
                    {
                        setting[i].right.enabled = true;
                        CharacterSpot(tag_name);
                        return setting[i].name;
                    }
                }
                if (situation == "Center")
                {
                    if (setting[i].center != null)
                    {
                        setting[i].center.enabled = true;
                        CharacterSpot(tag_name);
                        return setting[i].name;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// slot_name is matched in lower case ("all", "left", "right", "center"), unlike the
    /// capitalised situations of CharacterShow; any other value hides nothing.
    /// </summary>
    public void CharacterHide(string slot_name)
    {
        for (int i = 0; i < setting.Count; i++)
        {
            if(setting[i].left != null)
            {
                if(slot_name == "all" || slot_name == "left")
                {
                    setting[i].left.enabled = false;
                }
            }
            if (setting[i].right != null)
            {
                if (slot_name == "all" || slot_name == "right")
                {
                    setting[i].right.enabled = false;
                }
            }
            if (setting[i].center != null)
            {
                if (slot_name == "all" || slot_name == "center")
                {
                    setting[i].center.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Sets every portrait to half alpha first, then restores full alpha on every entry whose tag
    /// matches, so the portrait that CharacterShow enabled is lit. Doing this in the other order
    /// would dim the speaker too.
    /// </summary>
    public void CharacterSpot(string tag_name)
    {
        for(int i = 0; i < setting.Count; i++)
        {
            if(setting[i].left != null)
            {
                setting[i].left.color = new Color(1f, 1f, 1f, 0.5f);
            }
            if (setting[i].right != null)
            {
                setting[i].right.color = new Color(1f, 1f, 1f, 0.5f);
            }
            if (setting[i].center != null)
            {
                setting[i].center.color = new Color(1f, 1f, 1f, 0.5f);
            }
        }

        for (int j = 0; j < setting.Count; j++)
        {
            if(setting[j].tag == tag_name)
            {
                if (setting[j].left != null)
                {
                    setting[j].left.color = new Color(1f, 1f, 1f, 1f);
                }
                if (setting[j].right != null)
                {
                    setting[j].right.color = new Color(1f, 1f, 1f, 1f);
                }
                if (setting[j].center != null)
                {
                    setting[j].center.color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }
    }
}
