/*
 * Handles three menu buttons: one opens the store page, one opens a bug-report email, one opens
 * another page. Start loads the store address from PlayerPrefs with a default and builds the mail
 * subject. Each public Pre handler calls ReviewAction with a key naming the action, so Start must
 * have run before any button is pressed.
 */
using UnityEngine;

/// <summary>
/// Review.cs
/// 
/// レビューボタンにアタッチ。
/// 
/// </summary>

public class Review : MonoBehaviour
{

    public string email = "None";
    public string subject;

    private string StorURL;
    private string AsobiURL;

    private int ReviewDispNum;

    void Start()
    {
        //メール関連------------------------------------------------------------

        // レビューを訴える回数を取得
        ReviewDispNum = PlayerPrefs.GetInt("reviewdisp", 0);

        // データベースからストアＵＲＬを取得
        StorURL = PlayerPrefs.GetString("reviewurl", "http://store.example/app");

        // 不具合メール関係-------------------------
        email       = "bugreport@mail.example";
        subject     = "Move：不具合報告";
        // EscapeURL encodes spaces as '+', which a mailto subject shows literally, so each '+' is
        // swapped for %20.
        subject     = WWW.EscapeURL(subject).Replace("+", "%20");
        // Appended after escaping, so this suffix goes into the link unencoded.
        subject     += "ver103";

        AsobiURL    = "http://apps.example/more";
    }

    /// <summary>
    /// レビューボタンの事前処理
    /// ・広告制御
    /// ・ボタンサウンド
    /// ・レビューボタン押下
    /// </summary>
    public void PreReview()
    {
        // インタースティシャル広告の表示設定をオフ
        if (AdInterstitial.IsAd) AdInterstitial.IsExclusion = true;

        // ボタン音再生
        AudioController.Play("btn_menu");

        ReviewAction("Review");
    }

    /// <summary>
    /// 不具合報告ボタンの事前処理
    /// ・広告制御
    /// ・ボタンサウンド
    /// ・不具合報告ボタン押下
    /// </summary>
    public void PreReport()
    {
        // インタースティシャル広告の表示設定をオフ
        if (AdInterstitial.IsAd) AdInterstitial.IsExclusion = true;

        // ボタン音再生
        AudioController.Play("btn_menu");

        ReviewAction("Report");
    }

    /// <summary>
    /// PreAsobi前処理
    /// </summary>
    public void PreAsobi()
    {
        // インタースティシャル広告の表示設定をオフ
        if (AdInterstitial.IsAd) AdInterstitial.IsExclusion = true;

        ReviewAction("Asobi");
    }


    /// <summary>
    /// Keys other than the three handled ones do nothing.
    /// </summary>
    private void ReviewAction(string menu)
    {
        switch (menu)
        {
            case "Review":
                {
                    // 初回はフラグを立ててストアＵＲＬを開く
                    if (PlayerPrefs.GetInt("ReviewFin") != 1)
                    {
                        PlayerPrefs.SetInt("ReviewFin", 1);
                        Application.OpenURL(StorURL);
                    }
                    else if (PlayerPrefs.GetInt("ReviewFin") == 1)
                    {
                        Application.OpenURL(StorURL);
                    }
                } break;

            case "Report":     //不具合報告ページを開く
                {
                    // The subject is already escaped in Start, so it is joined as is.
                    Application.OpenURL("mailto:" + email + "?subject=" + subject);
                } break;
            case "Asobi":
                {
                    Application.OpenURL(AsobiURL);
                } break;

            default: break;
        }
    }
}
