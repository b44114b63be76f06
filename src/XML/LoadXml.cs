/*
 * Downloads a settings XML from the server at most once per interval and copies its values into
 * PlayerPrefs under fixed keys, where other code can read them as ad and game configuration. Awake
 * starts the load, and the time of each attempt is stored before the download, so a failed load is
 * not retried until the interval passes again. Ad settings and game settings are parsed by
 * separate methods, each with a failure path that writes defaults: ad defaults only fill keys that
 * are still missing, while most game defaults overwrite whatever is stored.
 */
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;
using XML.Extensions;

namespace XML{
	// XMLファイル読み込み
	public class LoadXml : MonoBehaviour {
		/// <summary>
		/// Minutes added to the current time before comparing with the last load; with -1, a load
		/// is skipped when the previous attempt began less than one minute ago.
		/// </summary>
		public int updateRag = -1;
		XmlDocument doc = new XmlDocument();
		void Awake() {
			LoadingXml ();
		}

    void LoadingXml() {
      string _XmlName = string.Empty;
      _XmlName = "init_and.php";
      // The version number is appended as a query parameter; XmlDocument.Load later fetches the
      // document straight from this URL.
      var _XMLFilePath = XML.Extensions.XMLExtension.StringBuild(ServerExamination.BaseURL,_XmlName,"?version=","103");
	System.DateTime _nowTime = System.DateTime.Now;
	// With no recorded load, a date in 2000 is used, so the first run always updates.
	System.DateTime _uTime = System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00"));
	// Example: last load at 10:00:30 and now 10:01:00; now minus one minute is 10:00:00, earlier
	// than 10:00:30, so the result is negative and the load is skipped.
	int _rag = System.DateTime.Compare(System.DateTime.Now.AddMinutes(updateRag), _uTime);
	XMLDebug.Log("XMLFilePath------------>" + _XMLFilePath);	

	if(_rag < 0 ){
		XMLDebug.Log("LoadXml:dont update");
		return;
	}else{
		XMLDebug.Log("LoadXml:start update");
	}
	// Stamped before loading, so a failed download also counts toward the interval.
	PlayerPrefs.SetString("getSettingXmlTime",_nowTime.ToString());
	try{
		doc.Load( _XMLFilePath );
		try{
			// Game settings are read here only if the ad settings succeed; an exception from
			// SetAppliSettings jumps straight to its handlers.
			SetAppliSettings();
			try{
				SetGameSettings();
			}catch(IOException e){
				string _err = XMLExtension.StringBuild("GameSetting Err!!!\n", e.Message);
				SetGameSettingsFaild(_err);
			}catch(System.Exception e){
				// IOException以外の例外が発生した場合
				string _err = XMLExtension.StringBuild("GameSetting Err!!!\n", e.Message);
				SetGameSettingsFaild(_err);
			}
		}catch(IOException e){
			string _err = XMLExtension.StringBuild("AppliSetting Err!!!\n", e.Message);
			SetAppliSettingsFaild(_err);
		}catch(System.Exception e){
			// IOException以外の例外が発生した場合
			string _err = XMLExtension.StringBuild("AppliSetting Err!!!\n", e.Message);
			SetAppliSettingsFaild(_err);
		}
		// SetGameSettings runs a second time here, outside the inner handlers, so a game-settings
		// error at this point is caught by the outer handlers, which write the failure defaults.
		SetGameSettings();
       
      }catch(IOException e){
		string _err = XMLExtension.StringBuild("LoadXML Err!!!\n", e.Message);
		// Any failure to fetch or parse the document lands here and fills in both sets of
		// defaults.
		LoadFaild(_err);
      }catch(System.Exception e){
		// IOException以外の例外が発生した場合
		string _err = XMLExtension.StringBuild("LoadXML Err!!!\n", e.Message);
		LoadFaild(_err);
	  }
	}
        
	/// <summary>
	/// Each value is read by its path under the settings element and stored under a key equal to
	/// the node name, except actadrate and actadpackage, whose keys are actadRate and actadPackage.
	/// </summary>
	void SetAppliSettings() {
		// 広告全体
		var _adenable = XMLExtension.StringParse(doc,"settings/adenable");
		PlayerPrefs.SetString("adenable",_adenable);
		// 画面上のバナー
		var _topBannermode = XMLExtension.StringParse(doc,"settings/top_bannermode");
		PlayerPrefs.SetString("top_bannermode",_topBannermode);
		// 画面下バナー
		var _botBannermode = XMLExtension.StringParse(doc,"settings/bottom_bannermode");
		PlayerPrefs.SetString("bottom_bannermode",_botBannermode);
		// 矩形
		var _rectanglemode = XMLExtension.StringParse(doc,"settings/rectanglemode");
		PlayerPrefs.SetString("rectanglemode",_rectanglemode);
		// 四角アイコン
		var _iconadmode = XMLExtension.StringParse(doc,"settings/iconadmode");
		PlayerPrefs.SetString("iconadmode",_iconadmode);
		// 壁紙アイコン
		var _wallimagemode = XMLExtension.StringParse(doc,"settings/wallmode");
		PlayerPrefs.SetString("wallmode",_wallimagemode);
		// インターステイシャル
		var _interstitialmode = XMLExtension.StringParse(doc,"settings/interstitialmode");
		PlayerPrefs.SetString("interstitialmode",_interstitialmode);
		// ステージセレクトポスター
		var _stageselectfullmode = XMLExtension.StringParse(doc,"settings/stageselectfullmode");
		PlayerPrefs.SetString("stageselectfullmode",_stageselectfullmode);
		// ワールド切り替え
		var _worldisad = XMLExtension.StringParse(doc,"settings/worldisad");
		PlayerPrefs.SetString("worldisad",_worldisad);
		// ワールド：上のバナー
		var _worldTopBanner = XMLExtension.StringParse(doc,"settings/world_top_bannermode");
		PlayerPrefs.SetString("world_top_bannermode",_worldTopBanner);
		// ワールド：下のバナー
		var _worldBottomBanner = XMLExtension.StringParse(doc,"settings/world_bottom_bannermode");
		PlayerPrefs.SetString("world_bottom_bannermode",_worldBottomBanner);
		// ワールド：四角バナー
		var _worldReactBanner = XMLExtension.StringParse(doc,"settings/world_rectanglemode");
		PlayerPrefs.SetString("world_rectanglemode",_worldReactBanner);
		// ワールド：インターステイシャル
		var _worldInterstitial = XMLExtension.StringParse(doc,"settings/world_interstitialmode");
		PlayerPrefs.SetString("world_interstitialmode",_worldInterstitial);
		// 独自広告
		var _pactadRate = XMLExtension.IntParse(doc,"settings/actadrate");
		PlayerPrefs.SetInt("actadRate",_pactadRate);
		// 独自広告パッケージ名
		var _pactadPackage = XMLExtension.StringParse(doc,"settings/actadpackage");
		PlayerPrefs.SetString("actadPackage",_pactadPackage);
	}
	/// <summary>
	/// Reads the game section; on a successful load it runs twice, and both runs write the same
	/// values to the same keys.
	/// </summary>
	void SetGameSettings() {
      // Reviewurl
      var _reviewurl = XMLExtension.StringParse(doc,"settings/game/reviewurl");
      PlayerPrefs.SetString("reviewurl", _reviewurl);
      // Lineurl
      var _lineurl = XMLExtension.StringParse(doc,"settings/game/lineurl");
      PlayerPrefs.SetString("lineurl", _lineurl);
      // actadbanner
      var _actadbanner = XMLExtension.StringParse(doc,"settings/game/actbannershow");
      PlayerPrefs.SetString("actbannershow", _actadbanner);
      // tool_top
      int _tool_top = XMLExtension.IntParse(doc,"settings/game/tool_top");
      PlayerPrefs.SetInt("tool_top", _tool_top);
      // tool_bottom
      int _tool_bottom = XMLExtension.IntParse(doc,"settings/game/tool_bottom");
      PlayerPrefs.SetInt("tool_bottom", _tool_bottom);


	// These keys repeat the node names, so code reading clear_mode, the fade and wait ranges or
	// the point values depends on this layout under settings/game.
	int _await_flag = XMLExtension.IntParse(doc,"settings/game/clear_mode");
      PlayerPrefs.SetInt("clear_mode", _await_flag);
      float _fade_min = XMLExtension.SingleParse(doc,"settings/game/fade_min");
      PlayerPrefs.SetFloat("fade_min", _fade_min);
      float _fade_max = XMLExtension.SingleParse(doc,"settings/game/fade_max");
      PlayerPrefs.SetFloat("fade_max", _fade_max);
      float _wait_min = XMLExtension.SingleParse(doc,"settings/game/wait_min");
      PlayerPrefs.SetFloat("wait_min", _wait_min);
      float _wait_max = XMLExtension.SingleParse(doc,"settings/game/wait_max");
      PlayerPrefs.SetFloat("wait_max", _wait_max);
      // 初期ポイント
      int _first_point = XMLExtension.IntParse(doc,"settings/game/first_point");
      PlayerPrefs.SetInt("first_point", _first_point);
      // ポイント使用数
      int _use_point = XMLExtension.IntParse(doc,"settings/game/use_point");
      PlayerPrefs.SetInt("use_point", _use_point);
      // ポイント加算数
      int _add_point = XMLExtension.IntParse(doc,"settings/game/add_point");
      PlayerPrefs.SetInt("add_point", _add_point); 


    }

	void LoadFaild(string err) {
	  // The error is logged here once, and empty strings are passed on so the two default writers
	  // log nothing more.
	  if(!string.IsNullOrEmpty(err))XMLDebug.LogError(err);
      SetAppliSettingsFaild(string.Empty);
      SetGameSettingsFaild(string.Empty);
    }

	/// <summary>
	/// Every default in this method is written only when its key is absent, so values from an
	/// earlier successful load survive a later failure.
	/// </summary>
	void SetAppliSettingsFaild(string err = "") {
	  if(!string.IsNullOrEmpty(err))XMLDebug.LogError(err);
      // dont have saveData
      if (!PlayerPrefs.HasKey("actadRate")) PlayerPrefs.SetInt("actadRate", 0);
      if (!PlayerPrefs.HasKey("adenable")) PlayerPrefs.SetString("adenable", "adon");

      if (!PlayerPrefs.HasKey("top_bannermode")) PlayerPrefs.SetString("top_bannermode", "nend");
      if (!PlayerPrefs.HasKey("bottom_bannermode")) PlayerPrefs.SetString("bottom_bannermode", "nend");
      if (!PlayerPrefs.HasKey("rectanglemode")) PlayerPrefs.SetString("rectanglemode", "nend");
      if (!PlayerPrefs.HasKey("iconadmode")) PlayerPrefs.SetString("iconadmode", "nend");
      if (!PlayerPrefs.HasKey("wallmode")) PlayerPrefs.SetString("wallmode", "appp");
      if (!PlayerPrefs.HasKey("interstitialmode")) PlayerPrefs.SetString("interstitialmode", "nend");

      if (!PlayerPrefs.HasKey("actadPackage")) PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaa");
      if (!PlayerPrefs.HasKey("actadRate")) PlayerPrefs.SetInt("actadRate", 10);
    }

	void SetGameSettingsFaild(string err = "") {
	  if(!string.IsNullOrEmpty(err))XMLDebug.LogError(err);
      // Both URL keys share this one default, and each is set only while missing.
      string _tgt = string.Empty;
      _tgt = "https://app.example/review";
      if (!PlayerPrefs.HasKey("lineurl")){ PlayerPrefs.SetString("lineurl", _tgt); }
      if (!PlayerPrefs.HasKey("reviewurl")){ PlayerPrefs.SetString("reviewurl", _tgt); }

      // actadbanner
      if (!PlayerPrefs.HasKey("actbannershow")){ PlayerPrefs.SetString("actbannershow", "false"); }

      // tool_top
      PlayerPrefs.SetInt("tool_top", 100);
      // tool_bottom
      PlayerPrefs.SetInt("tool_bottom", 100);
      // tool_bottom_dpi ipad ... tool_bottomにdpi:132~テーブルの設定を足したもの
      PlayerPrefs.SetInt("tool_bottom_ipad", 80);

      // These values and the tool sizes above are written unconditionally, unlike the guarded
      // keys, so any game-settings failure resets them to these built-in numbers even when an
      // earlier load stored others.
      PlayerPrefs.SetInt("clear_mode", 0);
      PlayerPrefs.SetFloat("fade_min", 1.4f);
      PlayerPrefs.SetFloat("fade_max", 2.0f);
      PlayerPrefs.SetFloat("wait_min", 0.2f);
      PlayerPrefs.SetFloat("wait_max", 0.4f);
      // 初期ポイント
      PlayerPrefs.SetInt("first_point", 15);
      // ポイント使用数
      PlayerPrefs.SetInt("use_point", 3);
      // ポイント加算数
      PlayerPrefs.SetInt("add_point", 15);
    }

	}
}
