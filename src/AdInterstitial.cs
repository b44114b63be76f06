using UnityEngine;
using Ad.Extension;
using Ad.Imobile;
using AdSettings.Imobile;

using Ad.Zucks;

using Ad.Admob;
public class AdInterstitial : Singleton<AdInterstitial> {

    [SerializeField] private AdSetting setting;

    //広告表示設定
    public AdInterstitialType InterstitialType { get; private set; }
    public AdInterstitialType StageSelectFullType { get; private set; }
    public AdInterstitialType WorldInterType { get; private set; }

    protected InterFlag isinterinit;
    [System.Flags]
    protected enum InterFlag
    {
        Nend = 1 << 0,
        Imobile = 1 << 1,
        ImobilePop = 1 << 2,
        GoodAd = 1 << 3,
        Zucks = 1 << 4,
        UnityAds = 1 << 5,
        Five = 1 << 6,
        Admob = 1 << 7,
        ImobileBig = 1 << 8,
        Maio = 1 << 9,
    }
    private struct InterID
    {
        public string apiKey;
        public string spotID;
    }

    InterID interid;

    //広告
    //imobile
    Ad.Imobile.ImobileAdFullScreen inter;
    Ad.Imobile.ImobileAdFullScreen biginter;

    //Text
    Ad.Imobile.ImobileAdFullScreen textpop;

    //Zucks
    Ad.Zucks.ZucksAdInterstitial zucks_inter;

    //imobile
    AdImobileSettings imobiledata;

    //goodad
    public struct GoodAdCallBack
    {
        public System.Action playmovie;
        public System.Action endedmovie;
        public System.Action failedad;
    }

    public GoodAdCallBack goodAdCallBack;

    //Five
    AdSettings.Five.AdFiveSettings fiveparams;
    FiveAdObject fiveinter;
    FiveAdFormat fiveorientation;
    
    //Admob
    AdmobInterstitial admobinter;

    //Maio
    AdSettings.Maio.AdMaioSettings maio;

    //ビデオ広告の種類
    public AdType.AdMovieType MovieType { get; private set; }

    void Awake()
    {
        AdDebug.Log("Adinter---------------->Awake1");
        if (!CheckInstance())
        {
            Debug.Log("Adinter---------------->Awake2");
            return;
        }

        DontDestroyOnLoad(this.gameObject);


        IsJapan = (Application.systemLanguage == SystemLanguage.Japanese);
        if (PlayerPrefs.GetString("worldisad", "on") == "off")
        {
            IsJapan = true;
        }

        AdDebug.Log("Adinter---------------->Awake3");

        //初期化
        Init();
        AdDebug.Log("Adinter---------------->Awake4");
    }

    private void Init()
    {
        IsAd = PlayerPrefs.GetString("adenable", "adon") == "adon";

        AdDebug.Log("AdInter----------------->Init0");
        if (!IsAd)
        {
            if (IsJapan)
            {
                InterstitialType = (AdInterstitialType.Nend);
                NendInit();
            }
            else
            {
                InterstitialType = (AdInterstitialType.Admob);
                AdmobInit();
            }
            AdDebug.Log("AdInter----------------->Init1");
            return;
        }

        try
        {
            AdDebug.Log("AdInter----------------->Init2");
            AdInit();
        }
        catch (System.Exception e)
        {
            AdDebug.Log("AdInter----------------->Init3");
            AdDebug.LogException(e);
        }
    }
    
    private void AdInit()
    {
        AdSettingLoad();

        InterstitialSwitch();
    }

    public void AdSettingLoad()
    {
        string interstitialmode = string.Empty;
        if (!IsJapan)
        {
            interstitialmode = PlayerPrefs.GetString("world_interstitialmode", "unityads");
        }
        else
        {
            interstitialmode = PlayerPrefs.GetString("interstitialmode", "nend");
        }

        InterstitialTypeCheck(interstitialmode.Split(','));


        string checkmode = string.Empty;
        checkmode = PlayerPrefs.GetString("stageselectfullmode", "nend");
        StageSelectFullTypeCheck(checkmode.Split(','));

        imobiledata = setting.GetImobileInfo;
        fiveparams = setting.GetFiveInfo;
    }

    private void InterstitialTypeCheck(string[] interstitialmode)
    {
        this.InterstitialType = default(AdInterstitialType);
        for (int i = 0; i < interstitialmode.Length; i++)
        {
            if(interstitialmode[i]=="nend")
                this.InterstitialType |= AdInterstitialType.Nend;
            if(interstitialmode[i]=="goodad")
                this.InterstitialType |= AdInterstitialType.GoodAd;
            if(interstitialmode[i]=="imobile")
                this.InterstitialType |= AdInterstitialType.Imobile;
            if(interstitialmode[i]=="imobiletext")
                this.InterstitialType |= AdInterstitialType.ImobileText;
            if(interstitialmode[i]=="imobilebig")
                this.InterstitialType |= AdInterstitialType.ImobileBig;
            if(interstitialmode[i]=="unityads")
                this.InterstitialType |= AdInterstitialType.UnityAds;
            if(interstitialmode[i]=="zucks")
                this.InterstitialType |= AdInterstitialType.Zucks;
            if(interstitialmode[i]=="five")
                this.InterstitialType |= AdInterstitialType.Five;
            if(interstitialmode[i]=="admob")
                this.InterstitialType |= AdInterstitialType.Admob;
            if(interstitialmode[i]=="maio")
                this.InterstitialType |= AdInterstitialType.Maio;
        }    
        Log("InterstitialType->"+InterstitialType);
    }

    private void InterstitialSwitch()
    {
        //ネンドインター
        NendInit();

        //goodad
        GoodAdInit();
        //im_normal
        ImobileNormalInit();
        //im_textpop
        ImobileTextPopupInit();
        //imbig
        ImobileBigInit();
        //zucks
        ZucksInit();
        //admob
        AdmobInit();
        
        UnityAdsInit();
    }

    void Start()
    {
        MaioInit();
    }

    private void StageSelectFullTypeCheck(string[] interstitialmode)
    {
        this.StageSelectFullType = default(AdInterstitialType);
        for (int i = 0; i < interstitialmode.Length; i++)
        {
            if(interstitialmode[i]=="nend")
                this.StageSelectFullType |= AdInterstitialType.Nend;
            if(interstitialmode[i]=="goodad")
                this.StageSelectFullType |= AdInterstitialType.GoodAd;
            if(interstitialmode[i]=="imobile")
                this.StageSelectFullType |= AdInterstitialType.Imobile;
            if(interstitialmode[i]=="imobiletext")
                this.StageSelectFullType |= AdInterstitialType.ImobileText;
            if(interstitialmode[i]=="imobilebig")
                this.StageSelectFullType |= AdInterstitialType.ImobileBig;
            if(interstitialmode[i]=="unityads")
                this.StageSelectFullType |= AdInterstitialType.UnityAds;
            if(interstitialmode[i]=="zucks")
                this.StageSelectFullType |= AdInterstitialType.Zucks;
            if(interstitialmode[i]=="five")
                this.StageSelectFullType |= AdInterstitialType.Five;
            if(interstitialmode[i]=="admob")
                this.StageSelectFullType |= AdInterstitialType.Admob;
            if(interstitialmode[i]=="maio")
                this.StageSelectFullType |= AdInterstitialType.Maio;
        }
        Log("StageSelectFullType->"+StageSelectFullType);
    }

    public virtual void InterstitialShow()
    {
        if (InterstitialType.HasFlag(AdInterstitialType.GoodAd))
        {
            GoodAdShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.UnityAds))
        {
            UnityAdsShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Imobile))
        {
            ImobileNormalShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.ImobileText))
        {
            ImobileTextPopupShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.ImobileBig))
        {
            ImobileBigShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Nend))
        {
            NendShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Zucks))
        {
            ZucksShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Admob))
        {
            AdmobShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Maio))
        {
            MaioShow();
        }
    }

    public virtual void FullScreenAdShow()
    {
        if (InterstitialType.HasFlag(AdInterstitialType.GoodAd))
        {
            GoodAdShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.UnityAds))
        {
            UnityAdsShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Imobile))
        {
            ImobileNormalShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.ImobileText))
        {
            ImobileTextPopupShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.ImobileBig))
        {
            ImobileBigShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Nend))
        {
            NendShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Zucks))
        {
            ZucksShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Admob))
        {
            AdmobShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Maio))
        {
            MaioShow();
        }
    }

    public virtual void StageSelectAdShow()
    {
        if (StageSelectFullType.HasFlag(AdInterstitialType.GoodAd))
        {
            GoodAdShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.UnityAds))
        {
            UnityAdsShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.Imobile))
        {
            ImobileNormalShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.ImobileText))
        {
            ImobileTextPopupShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.ImobileBig))
        {
            ImobileBigShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.Nend))
        {
            NendShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.Zucks))
        {
            ZucksShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.Admob))
        {
            AdmobShow();
        }
        if (StageSelectFullType.HasFlag(AdInterstitialType.Maio))
        {
            MaioShow();
        }
    }

    public void MoreAppShow()
    {
        Log("AdInterstitial->MoreAppShow");
        IsExclusion = true;
        UnityAdsShow();
    }

    public void MovieShow(System.Action endaction)
    {
        switch (MovieType)
        {
            case AdType.AdMovieType.ImobileMovie:
                ImobileMovieShow(endaction);
                break;
        }
    }
    
    /// <summary>
    /// --------------nend関連--------------
    /// </summary>

    
    void NendInit()
    {
        gameObject.GetComponentInChildren<NendUnityPlugin.AD.NendAdInterstitial>(true).Init();

        AdSettings.Nend.AdNendSettings.AdFullScreenInfo info = setting.GetNendInfo.GetInterstitialInfo;
        if (info.GetTestMode == AdSettings.Nend.AdNendSettings.TestMode.ON)
        {
            interid.apiKey = "YOUR_NEND_TEST_API_KEY";
            interid.spotID = "YOUR_NEND_TEST_SPOT_ID";
        }
        else
        {
            interid.apiKey = info.GetOSInfo.GetApiKey;
            interid.spotID = info.GetOSInfo.GetSpotID.ToString();
        }

        NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(interid.apiKey, interid.spotID);
        Log("NendInter->apiKey->"+interid.apiKey+"/spotID->"+interid.spotID);
        // インタースティシャル広告ロード完了イベントをハンドル
        NendUnityPlugin.AD.NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
        // 広告が表示時のイベントハンドル
        NendUnityPlugin.AD.NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;
        // 広告がクリック時のイベントハンドル
        NendUnityPlugin.AD.NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;
    }

    public void NendShow()
    {
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        if (!this.isinterinit.HasFlag(InterFlag.Nend))
        {
            LogWarning("AdManager----->NendInter Init Err");
            return;
        }
            
        Log("NendInter->spotID->"+interid.spotID);
        NendUnityPlugin.AD.NendAdInterstitial.Instance.Show(interid.spotID);
    }


    public void OnFinishLoadInterstitialAd(object sender, NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs args)
    {
        switch (args.StatusCode)
        {
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.SUCCESS:
                isinterinit |= InterFlag.Nend;
                Log("インタースティシャル広告のロード完了イベントを受け取りました。");
                break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
                LogWarning("不正なインタースティシャル広告タイプです。");
                break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
                LogWarning("インタースティシャル広告の抽選リクエストに失敗しました。");
                break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
                LogWarning("インタースティシャル広告のロードに失敗しました。");
                break;
        }
    }
    
    public void OnClickInterstitialAd(object sender, NendUnityPlugin.AD.NendAdInterstitialClickEventArgs args)
    {
        Log("インタースティシャル広告のクリックイベントを受け取りました。");
        switch (args.ClickType)
        {
            case NendUnityPlugin.Common.NendAdInterstitialClickType.CLOSE:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialClickType.DOWNLOAD:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialClickType.EXIT:
                break;
        }
    }
    
    public void OnShowInterstitialAd(object sender, NendUnityPlugin.AD.NendAdInterstitialShowEventArgs args)
    {
        Log("インタースティシャル広告の表示イベントを受け取りました。");
        switch (args.ShowResult)
        {
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_DOWNLOAD_INCOMPLETE:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_FREQUENCY_NOT_RECHABLE:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_REQUEST_INCOMPLETE:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_SHOW_ALREADY:
                break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
                break;
        }
    }

    /// <summary>
    /// --------------Imobile関連--------------
    /// </summary>

    public void ImobileMovieShow(System.Action endaction)
    {
    }

    public void ImobileNormalInit()
    {
        if (inter != null)
            return;

        inter = new GameObject().AddComponent<Ad.Imobile.ImobileAdFullScreen>();
        inter.name = "ImobileInterstitial";
        inter.transform.parent = this.transform;
        inter.SetSettings (ImobileAdFullScreen.AdType.Interstitial, imobiledata);

        isinterinit |= InterFlag.Imobile;

    }

    public void ImobileNormalShow()
    {
        if (!isinterinit.HasFlag(InterFlag.Imobile))
        {
			LogWarning ("AdManager----->ImobileInter Init Err");
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        inter.Show();
    }

    private void ImobileBigInit()
    {
        if (biginter != null)
            return;

        biginter = new GameObject().AddComponent<Ad.Imobile.ImobileAdFullScreen>();
        biginter.name = "ImobileBigInterstitial";
        biginter.transform.parent = this.transform;
        biginter.SetSettings (ImobileAdFullScreen.AdType.BigInter, imobiledata);

        isinterinit |= InterFlag.ImobileBig;

    }

    public void ImobileBigShow()
    {
        if (!isinterinit.HasFlag(InterFlag.ImobileBig))
        {
            LogWarning("AdManager----->ImobileBig Init Err");
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        biginter.Show();
    }


    public void ImobileTextPopupInit()
    {
        if (textpop != null)
            return;

        textpop = new GameObject().AddComponent<Ad.Imobile.ImobileAdFullScreen>();
        textpop.name = "ImobileTextPopup";
        textpop.transform.parent = this.transform;
        textpop.SetSettings (ImobileAdFullScreen.AdType.TextPopup, imobiledata);

        isinterinit |= InterFlag.ImobilePop;

    }

    public void ImobileTextPopupShow()
    {
        if (!isinterinit.HasFlag(InterFlag.ImobilePop))
        {
			LogWarning ("AdManager----->ImobilePop Init Err");
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        textpop.Show();
    }


    /// <summary>
    /// --------------zucks関連--------------
    /// </summary>
    private void ZucksInit()
    {
        if (zucks_inter == null)
        {
            zucks_inter = new GameObject().AddComponent<ZucksAdInterstitial>();
            zucks_inter.name = "ZucksAdInterstitial";
            zucks_inter.transform.parent = this.transform;
            zucks_inter.Init(setting.GetZucksInfo.インターステイシャル);
        }
        if (zucks_inter != null)
        {
            isinterinit |= InterFlag.Zucks;
        }
    }

    public void ZucksShow()
    {
        if (!isinterinit.HasFlag(InterFlag.Zucks))
        {
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        zucks_inter.Show();
    }




    /// <summary>
    /// --------------goodad関連--------------
    /// </summary>

    void GoodAdInit()
    {
        if (isinterinit.HasFlag(InterFlag.GoodAd))
            return;
        GoodAdPlugin.Init(this.gameObject);
        isinterinit |= InterFlag.GoodAd;
        Log("GoodAd------>Init");
    }

    public void GoodAdShow()
    {
        Log("GoodAd------>Show");
        if (!isinterinit.HasFlag(InterFlag.GoodAd))
        {
            LogWarning("GoodAdShow------>Not Init Err");
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        GoodAdPlugin.GoodAdShow();
    }

    //再生開始時
    private void PlayGoodAdMovie()
    {
        Log("GoodAd動画再生");
        if (goodAdCallBack.playmovie != null)
            goodAdCallBack.playmovie();
    }

    //再生終了時
    private void EndedGoodAdMovie()
    {
        Log("GoodAd動画終了");
        if (goodAdCallBack.endedmovie != null)
            goodAdCallBack.endedmovie();
    }

    //広告在庫なし
    private void ReturnNoAd()
    {
        Log("GoodAd広告の取得に失敗しました");
        if (goodAdCallBack.failedad != null)
            goodAdCallBack.failedad();
    }



    /// <summary>
    /// --------------five関連--------------
    /// </summary>

    private void FiveAdInit()
    {
        if (isinterinit.HasFlag(InterFlag.Five))
            return;
        isinterinit |= InterFlag.Five;

        string appid = string.Empty;
#if UNITY_ANDROID
        appid = fiveparams.GetAndroid.GetAppID; 
#elif UNITY_IPHONE
        appid = fiveparams.GetIOS.GetAppID;
#endif
        if (string.IsNullOrEmpty(appid))
        {
            isinterinit &= ~InterFlag.Five;
            LogWarning("Fiveの初期化失敗---->appidが入っていません！！");
            return;
        }
        FiveAdConfig config = new FiveAdConfig(appid);

        bool istestflag = false;
#if UNITY_ANDROID
        istestflag = fiveparams.GetAndroid.GetInterInfo.IsTestMode;
        fiveorientation = fiveparams.GetAndroid.GetInterInfo.GetDeviceOrientation;
#elif UNITY_IPHONE
        istestflag = fiveparams.GetIOS.GetInterInfo.IsTestMode;
        fiveorientation = fiveparams.GetIOS.GetInterInfo.GetDeviceOrientation;
#endif
        istestflag = false;
        if (string.IsNullOrEmpty(appid)&&!istestflag)
        {
            isinterinit &= ~InterFlag.Five;
            LogWarning("Fiveの初期化失敗---->appidが入っていません！！");
            return;
        }
        Log("appid------>"+appid);
        config.isTest = istestflag;
        config.formats.Add(fiveorientation);   

        fiveinter = new GameObject("FiveInter").AddComponent<FiveAdObject>();
        fiveinter.transform.parent = this.transform;
        FiveAd.Initialize(config, fiveinter.gameObject);
        FiveAd.EnableLoading(true);
        Log("FiveAd------>Init");
    }

    public void FiveShow()
    {
        if (!isinterinit.HasFlag(InterFlag.Five))
        {
            LogWarning("Fiveの初期化失敗！！");
            return;
        }
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }


        string fiveslotid = string.Empty;
        bool istestmode = false;
#if UNITY_ANDROID
        fiveslotid = fiveparams.GetAndroid.GetInterInfo.GetSlotID;
        istestmode = fiveparams.GetAndroid.GetInterInfo.IsTestMode;
#elif UNITY_IPHONE
        fiveslotid = fiveparams.GetIOS.GetInterInfo.GetSlotID;
        istestmode = fiveparams.GetIOS.GetInterInfo.IsTestMode;
#endif

        if (string.IsNullOrEmpty(fiveslotid)&&!istestmode)
        {
            isinterinit &= ~InterFlag.Five;
            LogWarning("Fiveの初期化失敗---->slotidが入っていません！！");
            return;
        }
        FiveAdInterstitial adInterstitial = new FiveAdInterstitial(fiveslotid);
        adInterstitial.SetListener(new myFiveAdListener());
        adInterstitial.LoadAd();
        if (adInterstitial.GetState() == FiveAdState.LOADED) {
            bool success = adInterstitial.Show();
            if (success) {
                Log("FiveInterstitial------>Show");
            }
        } else {
            if (adInterstitial.GetState() == FiveAdState.ERROR) {
                adInterstitial = new FiveAdInterstitial(fiveslotid);
                adInterstitial.LoadAd();
                LogError("FiveInterstitial------>Err");
            }
        }
    }

    /// <summary>
    /// --------------UnityAds関連--------------
    /// </summary>

    private void UnityAdsInit()
    {
        if (isinterinit.HasFlag(InterFlag.UnityAds))
            return;

        isinterinit |= InterFlag.UnityAds;
    }

    public void UnityAdsShow()
    {
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        UnityAdsUtility.UnityAdsShow();
    }

    public void UnityAdsShow_Rewarded()
    {
        UnityAdsUtility.zoneid = "YOUR_UNITY_ADS_ZONE_ID";
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        UnityAdsUtility.UnityAdsShow_Rewarded();
    }


    public void SetUnityAdsEventFailed(System.Action failed)
    {
        UnityAdsUtility.SetUnityAdsEventFailed(failed);
    }
    public void SetUnityAdsEventSkipped(System.Action skipped)
    {
        UnityAdsUtility.SetUnityAdsEventSkipped(skipped);
    }
    public void SetUnityAdsEventFinished(System.Action finished)
    {
        UnityAdsUtility.SetUnityAdsEventFinished(finished);
    }

    /// <summary>
    ///  --------------Admob関連--------------
    /// </summary>


    private void AdmobInit()
    {
        if (isinterinit.HasFlag(InterFlag.Admob))
            return;

        admobinter = new GameObject().AddComponent<AdmobInterstitial>();
        admobinter.name = "AdmobInterstitial";
        admobinter.transform.parent = this.transform;
        admobinter.transform.localPosition = Vector3.zero;

        admobinter.Init(
            setting.GetAdmobInfo.GetTestIDInfo,
            setting.GetAdmobInfo.GetInterstitialInfo
        );

        isinterinit |= InterFlag.Admob;
    }

    public void AdmobShow()
    {
        if (!isinterinit.HasFlag(InterFlag.Admob))
        {
            AdDebug.LogWarning("Admobインタースティシャルの初期化が出来ていません！！！");
            return;
        }

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        admobinter.Show();
    }



    /// <summary>
    /// --------------Maio関連--------------
    /// </summary>

    bool ismaioinit = false;
    bool isskip;

    private void MaioInit()
    {
        if (ismaioinit)
            return;

        maio = setting.GetMaioInfo;

        string mediaid = maio.GetAccount.GetMediaID;

        Maio.OnInitialized += () =>
        {
            AdDebug.LogFormat("Maio.OnInitialized()");

        };

        Maio.OnStartAd += (zoneId) =>
        {
            AdDebug.LogFormat("Maio.OnStartAd('{0}')", zoneId);
        };

        Maio.OnFinishedAd += (zoneId, playtime, skipped, rewardParam) =>
        {
            AdDebug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);
            isskip = skipped;
        };

        Maio.OnClickedAd += (zoneId) =>
        {
            AdDebug.LogFormat("Maio.OnClickedAd('{0}')", zoneId);
        };

        Maio.OnClosedAd += (zoneId) =>
        {
            AdDebug.LogFormat("Maio.OnClosedAd('{0}')", zoneId);
            if(!isskip && OnMaioReward!=null)
            {
                OnMaioReward();
                OnMaioReward = null;
            }
        };

        Maio.OnFailed += (zoneId, reason) =>
        {
            AdDebug.Log("Adinter------------------>Maio:OnFailed");
            MaioFailed(reason);
            AdDebug.LogFormat("Maio.OnFailed({0}, {1})", zoneId == null ? "null" : "'" + zoneId + "'", reason);
        };


        Maio.Start(mediaid);

        ismaioinit = true;
        AdDebug.Log("Adinter------------------>Maio:Init2");
    }

    //取得失敗時
    void MaioFailed(Maio.FailReason reason)
    {
        switch (reason)
        {
            case Maio.FailReason.Unknown:
                break;
            case Maio.FailReason.AdStockOut:
                UnityAdsShow();
                break;
            case Maio.FailReason.NetworkConnection:
                break;
            case Maio.FailReason.NetworkClient:
                break;
            case Maio.FailReason.NetworkServer:
                break;
            case Maio.FailReason.Sdk:
                break;
            case Maio.FailReason.DownloadCancelled:
                break;
            case Maio.FailReason.VideoPlayback:
                break;
        }
    }

    public delegate void MaioReward();

    public MaioReward OnMaioReward;

    public void MaioShow()
    {
        MaioShow(null);
    }

    public void MaioShow(string spottag)
    {
        if (!ismaioinit)
        {
            AdDebug.LogWarning("Maioの初期化が出来ていません！！！");
            return;
        }

        AdDebug.Log("Adinter------------------>MaioShow");

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        if (string.IsNullOrEmpty(spottag))
        {
            if (Maio.CanShow() == true)
            {
                Maio.Show();
            }
        }
        else
        {
            string spotid = maio.GetAccount.GetOtherSpotID(spottag);
            if (Maio.CanShow(spotid) == true)
            {
                Maio.Show(spotid);
            }
        }
    }

    public static bool IsJapan
    {
        get;
        private set;
    }

    public static bool IsAd
    {
        get;
        private set;
    }

    /// <summary>
    /// ワールドパレット除外広告かどうか
    /// </summary>
    public static bool IsExclusion { get; set; }

    void Log(object message)
    {
        AdDebug.Log(message);
    }

    void LogError(object message)
    {
        AdDebug.LogError(message);
    }

    void LogWarning(object message)
    {
        AdDebug.LogWarning(message);
    }

    #region five用

    public class myFiveAdListener : FiveAdListener {

		#region FiveAdListener implementation
        public void OnFiveAdLoad(FiveAdInterface f) {
		}

		public void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode) {
			switch (errorCode) {
				case FiveAdErrorCode.NETWORK_ERROR:
					AdDebug.LogError("ネットワーク接続エラー");
                    break;

                case FiveAdErrorCode.NO_CACHED_AD:
					AdDebug.LogError("キャッシュされた広告が存在しない");
                    break;

                case FiveAdErrorCode.NO_FILL:
					AdDebug.LogError("表示できる広告在庫がない");
                    break;

                case FiveAdErrorCode.BAD_APP_ID:
					AdDebug.LogError("アプリケーションIDの指定が誤っている");
                    break;

                case FiveAdErrorCode.STORAGE_ERROR:
					AdDebug.LogError("保存先ストレージのエラー");
                    break;

                case FiveAdErrorCode.INTERNAL_ERROR:
					AdDebug.LogError("その他のエラー");
                    break;

                case FiveAdErrorCode.UNSUPPORTED_OS_VERSION:
					AdDebug.LogError("対象外のOSバージョン");
                    break;

                case FiveAdErrorCode.INVALID_STATE:
					AdDebug.LogError("広告オブジェクトの使い方が不正");
                    break;

                case FiveAdErrorCode.BAD_SLOT_ID:
					AdDebug.LogError("Slot ID の指定が誤っている");
                    break;

                case FiveAdErrorCode.SUPPRESSED:
					AdDebug.LogError("設定により抑制された");
                    break;
            }
        }

        public void OnFiveAdClick(FiveAdInterface f) {
            AdInterstitial.IsExclusion = true;
        }

        public void OnFiveAdClose(FiveAdInterface f) {
        }   

        public void OnFiveAdStart(FiveAdInterface f) {
        }

        public void OnFiveAdPause(FiveAdInterface f) {
            AdInterstitial.IsExclusion = true;
        }

        public void OnFiveAdResume(FiveAdInterface f) {
        }

        public void OnFiveAdViewThrough(FiveAdInterface f) {
        }

        public void OnFiveAdReplay(FiveAdInterface f) {
		}

		#endregion
	}

    #endregion
}
