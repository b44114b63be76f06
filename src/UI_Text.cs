/*
 * Types dialogue into an NGUI label line by line. TextProcess rebuilds the raw text with markup
 * from its tags, splits it on newlines and runs TextScroll on each line, which appends characters
 * with a per-character wait. text_completed is the shared switch: it is true when idle and false
 * while typing. A second TextProcess call during typing writes the whole text at once and sets the
 * switch back to true, which stops the running TextScroll and line loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class UI_Text : MonoBehaviour {

	public UILabel text_labels;
	private IEnumerator coroutine;
	private float default_wait = 0.1f; //デフォルトの待ち時間
	public bool text_completed = true;

    public string text_gimmic
    {
        get; set;
    }

	public IEnumerator TextProcess(UILabel label, TextEvent text_event, int text_num)
	{
		List<string> temp_text = new List<string>();

		// Cleared on each call; TextRebuild stores here the last tag code that contains no "[".
		text_gimmic = string.Empty;

		string rebuild_text = "";
		rebuild_text = TextRebuild(text_event.parameters[text_num] ,false);
		temp_text = TextLineSplit(rebuild_text);
        label.text = string.Empty;       

        if (text_completed)
        {
            text_completed = false;

            for (int i = 0; i < temp_text.Count; i++)
            {
                // Becomes true when a second TextProcess call has already written the full text.
                if (text_completed)
                {
                    StopCoroutine(coroutine);
                    break;
                }

                coroutine = TextScroll(label, temp_text[i]);

                yield return StartCoroutine(coroutine);

                // Adds a newline between lines but not after the last one, nor after a skip.
                if (i != temp_text.Count - 1 && !text_completed)
                {
                    label.text += "\n";
                }
            }

            text_completed = true;
        }
        else
        {
            rebuild_text = TextRebuild(text_event.parameters[text_num] ,true);
            label.text = rebuild_text;
			text_completed = true;
        }
	}

	/// <summary>
	/// A target of "red/a red box" wraps "red" inside the line "a red box": with tag_code
	/// "[ff0000]" the line becomes "a [ff0000]red[-] box", which then replaces every occurrence of
	/// that line in the text. Wait codes close with "[/w]" and are dropped entirely when skip is
	/// true. Replacements run in tag order on the edited text, so a line only matches if earlier
	/// replacements left it intact.
	/// </summary>
	string TextRebuild(TextParameter param,bool skip=false)
	{
		string rebuild_text = param.text;
		string temp_target = string.Empty;
		string temp_line = string.Empty;

		List<string> temp_line_list = new List<string>();
		List<string> rebuild_line = new List<string>();

		for (int i = 0; i < param.tags.Count; i++)
		{
			if (param.tags[i].target.Contains("/"))
			{
				int part = param.tags[i].target.IndexOf("/");
				temp_target = param.tags[i].target.Substring(0, part);
				temp_line = param.tags[i].target.Substring(part + 1);
			}
			else
			{
				temp_target = param.tags[i].target;
				temp_line = param.tags[i].target;
			}

			if (!param.tags[i].tag_code.Contains("["))
			{
				text_gimmic = param.tags[i].tag_code;
			}
			else
			{
	            if (param.tags[i].tag_code.Contains("[w"))
	            {
	                if (!skip)
	                {
		                string rebuild_tagtext = temp_target.Insert(0, param.tags[i].tag_code);
		                rebuild_tagtext = rebuild_tagtext.Insert(rebuild_tagtext.Length, "[/w]");
		                temp_line_list.Add(temp_line);
		                rebuild_line.Add(temp_line.Replace(temp_target, rebuild_tagtext));
	            	}
	            }

	            else
	            {
	                string rebuild_tagtext= temp_target.Insert(0, param.tags[i].tag_code);
	                rebuild_tagtext = rebuild_tagtext.Insert(rebuild_tagtext.Length, "[-]");
	                temp_line_list.Add(temp_line);
					rebuild_line.Add(temp_line.Replace(temp_target, rebuild_tagtext));
	            }
			}
		}

		for (int i = 0; i < rebuild_line.Count; i++)
		{
			if (rebuild_line.Count != 0)
			{
				rebuild_text = rebuild_text.Replace(temp_line_list[i], rebuild_line[i]);
			}
		}

		return rebuild_text;
	}

	/// <summary>
	/// Splits on "\n": "ab\ncd" gives "ab" and "cd", an empty string gives one empty entry, and a
	/// trailing newline adds an empty last entry.
	/// </summary>
	List<string> TextLineSplit(string sprit_text)
	{
		List<string> buff = new List<string>();

		while (sprit_text.IndexOf("\n") != -1)
		{
			int part = sprit_text.IndexOf("\n");
			buff.Add(sprit_text.Substring(0, part));
			sprit_text = sprit_text.Remove(0, part + 1);
		}
		buff.Add(sprit_text.Substring(0, sprit_text.Length));

		return buff;
	}

	/// <summary>
	/// Tags other than wait tags are appended whole with no delay. "[w0.3]" sets a 0.3s wait per character, taken from
	/// its digits and dots, and "[/w]" restores 0.1s. If parsing fails, float.TryParse leaves the
	/// wait at 0. Every "[" needs a closing "]" on the same line.
	/// </summary>
	IEnumerator TextScroll(UILabel label, string scroll_text)
	{
		float wait_time = default_wait;

		for (int i = 0; i < scroll_text.Length; i++)
		{
			if (!text_completed)
			{
				if (scroll_text[i] == '[')
				{
					// Takes the tag up to its first "]" and skips past it, so "[w0.3]" starting at
					// index 2 moves i to 7 and the next loop step reads index 8. Whole tags are
					// appended, so markup never shows half-typed.
					string temp_tag = scroll_text.Remove(0, i);
					string chara_tag = temp_tag.Substring(0, temp_tag.IndexOf("]") + 1);
					i = i + chara_tag.Length - 1;

					if (chara_tag.Contains("[w"))
					{
	                    Regex re = new Regex("[^0-9.]");
	                    // InvariantCulture keeps "." as the decimal separator whatever the device
	                    // locale.
	                    float.TryParse(re.Replace(chara_tag, string.Empty), System.Globalization.NumberStyles.Float,
	                                   System.Globalization.CultureInfo.InvariantCulture, out wait_time);
					}
					else if (chara_tag.Contains("[/w"))
					{
						wait_time = default_wait;
					}
					else
					{
						label.text += chara_tag;
					}
				}
				else
				{
					label.text += scroll_text[i];
					yield return new WaitForSeconds(wait_time);
				}
			}
			else
			{
				break;
			}
		}
	}
}
