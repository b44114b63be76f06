/*
 * Gathers the direct children that carry an AdRectBaseoObj, in name order, lays each out through
 * SetAdLayer, and keeps them in a serialized list exposed beside a serialized tag string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

[AddComponentMenu("Ad/Base")]
public class AdRectBase : MonoBehaviour {
    [SerializeField]
    string adtag;
    [SerializeField]
    List<AdRectBaseoObj> adbases = new List<AdRectBaseoObj>();

    public string GetTag { get { return adtag; } }

    public List<AdRectBaseoObj> BaseObjList { get { return adbases; } }
    
    /// <summary>
    /// セットアップ(RaycasterImageのレイアウト変更)
    /// </summary>
    public void SetUp() {
        // Emptying first lets repeated SetUp calls rebuild rather than duplicate entries.
        adbases.Clear();
        // 子供を名前順に
        foreach (var child in this.transform.Cast<Transform>().OrderBy(t => t.name)) {
            // レイアウト
            var rectBase = child.GetComponent<AdRectBaseoObj>();
            // Children lacking the component are skipped, so the list may hold fewer entries than
            // there are children.
            if (rectBase != null) {
                rectBase.SetAdLayer();
                adbases.Add(rectBase);
            }
        }
    }
}
