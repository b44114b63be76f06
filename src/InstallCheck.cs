/*
 * Reports this install to a server by posting an app id, the OS and a unique id that is kept
 * between launches, then waits up to five seconds for the reply. The static constructor creates a
 * GameObject carrying this component, which hosts the coroutines. The outcome is exposed through
 * the static IsDone and IsTimeout flags, which are meaningful once the enumerator from IEexecution
 * has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;  

public class InstallCheck : MonoBehaviour {
  /// <summary>
  /// Assigned in the static constructor, so the first use of any static member adds a GameObject
  /// named InstallCheck to the scene.
  /// </summary>
  static readonly InstallCheck instance;
  public static bool IsDone { get; private set; }
  public static bool IsTimeout { get; private set; }

  static InstallCheck(){
    GameObject InstallCheckExecute = new GameObject("InstallCheck");
    instance = InstallCheckExecute.AddComponent<InstallCheck>();
  }


  /// <summary>
  /// Returns the check without starting it; the caller must run it as a coroutine.
  /// </summary>
  public static IEnumerator IEexecution(){
    return instance.ICheck();
  }

  string StringBuilder(params object[] value){
    StringBuilder _StringBuilder = new StringBuilder();
    for(int i=0;i<value.Length;i++){
      _StringBuilder.Append(value[i]);
    }
    return _StringBuilder.ToString();
  }
  
  string CookieCreate(){
    // Generated only while no value is stored, so the id stays the same across launches until
    // PlayerPrefs is cleared.
    if(!PlayerPrefs.HasKey("クッキー")){
      string _time = DateTime.Now.ToString ("yyyyMMddHHmmss");
      // Random numbers from 100-200, 300-400 and 500-600 plus the local time to the second are
      // joined, hashed with MD5 and hex-encoded without dashes.
      var _md5 = StringBuilder(UnityEngine.Random.Range(100,201),UnityEngine.Random.Range(300,401),UnityEngine.Random.Range(500,601),_time);
      byte [] _cryStr = Encoding.UTF8.GetBytes (_md5);
      var _md5cry = MD5.Create ();
      var _Hash = _md5cry.ComputeHash (_cryStr);
      _md5cry.Clear ();
      string _crypt = BitConverter.ToString (_Hash).ToLower().Replace ("-", string.Empty);
      // Characters 1 through 20 of the 32-character digest, prefixed with "sm", go through
      // Crypt.Encrypt before being stored.
      string _Cookie = Crypt.Encrypt (StringBuilder("sm",_crypt.Substring(1, 20)));
      PlayerPrefs.SetString("クッキー",_Cookie);
    }
    return PlayerPrefs.GetString("クッキー");
  }

  IEnumerator ICheck(){
    var _base = PublicMethod.StringBuild(ServerExamination.BaseURL,"installcheck.php");
    WWWForm _form = new WWWForm(); 
    _form.AddField( "aid", "YOUR_APP_ID" ); 
    _form.AddField( "os", "android" ); 
    _form.AddField( "unique_id", CookieCreate() ); 
    using(WWW _www = new WWW(_base,_form)){
      IEnumerator _timeout = ResponceCheckForTimeOutWWW(_www, 5f);
      // ICheck resumes only after the poll ends, either because the request completed or because
      // five seconds passed; IsTimeout then picks the branch.
      yield return StartCoroutine(_timeout);
      try{
        if(!IsTimeout){
          if(string.IsNullOrEmpty(_www.error)){
            IsDone = true;
          }else{
            RequestWWWFaild();
            var _error = PublicMethod.StringBuild("InstallCheck--->エラーが発生しました。\n",_www.error);
            Debug.LogWarning(_error);
          }
        }else{
          RequestWWWFaild();
          var _error = PublicMethod.StringBuild("InstallCheck--->通信がタイムアウトしました\n",_www.error);
          Debug.LogWarning(_error);
        }
      }catch(Exception _e){//error:サーバーと通信できません、ファイルの確認をして下さい。
        RequestWWWFaild();
        var _error = PublicMethod.StringBuild("InstallCheck--->サーバーと通信できません、ファイルの確認をして下さい。\n",_e.Message);
        Debug.LogWarning(_error);
      }
    }
  }

  IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout) {
    float requestTime = Time.time;
    // Reset for each request so an earlier timeout doesn't carry over; set only when Time.time
    // shows the limit reached before the request completed.
    IsTimeout = false;
    while( !www.isDone ){
      if( Time.time - requestTime < timeout ){
        yield return null;
      }else{
        IsTimeout = true;
        break;
      }
    }
    yield return null;
  }

  void RequestWWWFaild(){
    IsDone = false;
  }
}
