using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour {
  public bool isInstalled(string url){
    bool b= false;
    // Needs the Android plugin class at runtime; a new Java object is created and released on each call.
    using (AndroidJavaObject ajc = new AndroidJavaObject("com.selnono.unityplugin.InstallCheck")) {
      b = ajc.Call<bool>("isInstalled",new object[]{url});
    }
    Debug.Log("isInstalledisInstalledisInstalledisInstalledisInstalled    bbbb="+b);
    return b;
  }
}
