/*
 * Captures the screen to PNG files in one folder under Application.persistentDataPath, loads those
 * files back as textures or sprites, downloads a shared image into the same folder, and lists or
 * deletes the folder's files. Every method that takes a file name passes it through GetPath, which
 * joins it to the folder taken from SSFolderPath, so all of them work on that one folder. The
 * capture and download methods return IEnumerator and must be started as coroutines. The load
 * methods that take maxsize repeat the capture's width formula, so they expect the same maxsize
 * and screen size used when capturing.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// ScreenShot・保存・スクショ
/// </summary>
public class ScreenShot
{
    //保存先のファイル
    private static string _path = null;

		/// <summary>
		/// 保存先のファイルパス（フォルダはその親）
		/// </summary>
    public static string SSFolderPath {
        // Builds the path once and caches it in _path. Despite the property name, the value is the
        // file path itself, and callers get the folder with Path.GetDirectoryName.
        get {
            if(string.IsNullOrEmpty(_path)){
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                b.Append(Application.persistentDataPath).Append("/ss/Screenshot.png");
                _path = b.ToString();
            }
            return _path;
        }
    }

		public static bool IsFile {
			get {
				var list = GetFileNames();
				// GetFileNames returns a new list and not null, so this is true when the folder
				// holds at least one file other than DS_Store entries. Reading this property also
				// creates the folder if it is missing.
				return list == null ? false : (list.Count >= 1);
			}
		}

    /// <summary>
    /// スクリーンショットを保存
    /// </summary>
    /// <param name="filename">保存するファイル名</param>
    public static IEnumerator ICaptureScreenshot(string filename, Action action)
    {
        // Application.CaptureScreenshot saves at full screen size with no resize. The action runs
        // one frame after the capture request and does not check that the file exists.
        Application.CaptureScreenshot(GetPath(filename));
        yield return null;
        if(action != null) action();
    }

    /// <summary>
    /// スクリーンショットを保存
    /// </summary>
    /// <param name="filename">保存するファイル名</param>
    public static IEnumerator ICaptureScreenshot(string filename)
    {
		// Yielding the nested IEnumerator runs the main overload to its end inside this coroutine,
		// with no completion action.
		yield return ICaptureScreenshot(filename, null);
    }

    /// <summary>
    /// スクリーンショットを撮って保存
    /// </summary>
    /// <param name="filename">保存するファイル名</param>
    /// <param name="maxsize">画面の縦の最大幅(実機に渡すようにストレージの容量対策)</param>
    static public IEnumerator ITakeScreenShot(string filename,
                                              int maxsize,
                                              Action shotstart,
                                              Action shotend,
                                              Action action)
    {
        // shotstart runs before the frame finishes, so anything it shows or hides is already in
        // the pixels read below.
        if (shotstart != null) shotstart();

        //画面描画が終わるまで待つ
        yield return new WaitForEndOfFrame();

        //Textureを作成して画面をキャプチャ
        var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.name = Path.GetFileNameWithoutExtension(filename);
        // ReadPixels reads the fully rendered frame because the coroutine resumed at the end of
        // the frame.
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

        //screenshotsizeにリサイズ
        TextureScale.Bilinear(shot, (int)(((float)maxsize / Screen.height) * Screen.width), maxsize);
        // The resize above sets the height to maxsize and scales the width to match. For example,
        // a 1080x1920 screen with maxsize 480 gives 480/1920*1080 = 270, so 270x480. Nothing caps
        // maxsize, so a value above Screen.height asks for a larger image. Apply uploads the
        // resized pixels.
        shot.Apply();

        //画面描画が終わるまで待つ
        yield return new WaitForEndOfFrame();

        //画面キャプチャ終了
        if (shotend != null) shotend();

        //保存フォルダがなければ作る
        var directory = Path.GetDirectoryName(GetPath(filename));
        // Creates the folder that holds the saved file, because FileMode.Create makes the file but not
        // its folder.
        if (!Directory.Exists(directory)) {
            Directory.CreateDirectory(directory);
        }

        //Texture2Dをpngイメージに変換
        var bytes = shot.EncodeToPNG();

        //保存
        using (var file = new FileStream(GetPath(filename), FileMode.Create)) {
            // FileMode.Create replaces any earlier file of the same name. Only errors while
            // writing are caught and logged; action runs only after the bytes are written.
            try {
                BinaryWriter bw = new BinaryWriter(file);
                bw.Write(bytes);
                bw.Close();
                if (action != null) action();
            } catch (Exception e) {
                Debug.LogWarning(e.Message);
            }
        }
    }

    /// <summary>
    /// スクリーンショットを撮って保存
    /// </summary>
    /// <param name="filename">保存するファイル名</param>
    /// <param name="maxsize">画面の縦の最大幅</param>
    static public IEnumerator ITakeScreenShot(string filename, int maxsize)
    {
        yield return ITakeScreenShot(filename, maxsize, null, null, null);
    }

    /// <summary>
    /// スクリーンショットを撮って保存
    /// </summary>
    /// <param name="filename">保存するファイル名</param>
    /// <param name="maxsize">画面の縦の最大幅</param>
    /// <param name="shotstart">撮影前に呼び出す関数</param>
    /// <param name="shotend">撮影後に呼び出す関数</param>
    static public IEnumerator ITakeScreenShot(string filename, int maxsize, Action shotstart, Action shotend)
    {
        // Passes no completion action, so the caller learns the file is written only when this
        // coroutine ends.
        yield return ITakeScreenShot(filename, maxsize, shotstart, shotend, null);
    }

    /// <summary>
    /// 共有ファイルダウンロード
    /// </summary>
    public static IEnumerator IDLShareImg(string filename)
    {
        // Downloads only when no file of that name exists yet, so an existing file is reused and
        // not fetched again.
        if(!File.Exists(GetPath(filename))){
            // The address depends on ServerExamination.BaseURL, so the download goes to whichever
            // server the startup check last chose.
            var url = string.Format("{0}{1}", ServerExamination.BaseURL, "share/share_ss.png");
            using (var www = new WWW(url)) {
                yield return www;
                try {
                    // A failed or empty download is not saved, so a later call tries again.
                    if (!string.IsNullOrEmpty(www.error) || www.bytes.Length == 0)
                        throw new IOException("share image not downloaded: " + www.error);
                    File.WriteAllBytes(GetPath(filename), www.bytes);
                    Debug.Log("DLShareImgPath---->" + GetPath(filename));
                } catch (Exception e) {
                    Debug.LogWarning("DLShareImgPath---->" + GetPath(filename));
                    Debug.LogWarning(e.Message);
                }
            }
        }else {
            Debug.Log("DLShareImgPath1---->" + GetPath(filename));
        }
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="filename">読み込むファイル名</param>
    /// <param name="maxsize">キャプチャした時と同じサイズ</param>
    public static Texture2D LoadScreenShot(string filename, int maxsize)
    {
        // The width uses the same formula as the capture: maxsize 480 on a 1080x1920 screen asks
        // for 270x480.
        return _ReadTexture(GetPath(filename),
            (int)(((float)maxsize / Screen.height) * Screen.width),
            maxsize);
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="filename">読み込むファイル名</param>
    /// <param name="width">キャプチャした時と同じサイズ</param>
    /// <param name="height">キャプチャした時と同じサイズ</param>
    public static Texture2D LoadScreenShot(string filename, int width, int height)
    {
        return _ReadTexture(GetPath(filename), width, height);
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="path">読み込むファイルの絶対パス</param>
    /// <param name="width">キャプチャした時と同じサイズ</param>
    /// <param name="height">キャプチャした時と同じサイズ</param>
    private static Texture2D _ReadTexture(string path, int width, int height)
    {
        //読み込み用の配列
        var bytes = ReadPngFile(path);

        //pngファイルから読み込み
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        // LoadImage resizes the texture to the PNG's own size on success, so the width and height
        // given only set its starting size. The name, filtering and clamping are set only on
        // success, and the texture is returned either way.
        if (texture.LoadImage(bytes)) {
            texture.name = "スクショ";
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
        }

        return texture;
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="filename">読み込むファイル名</param>
    /// <param name="maxsize">キャプチャした時と同じサイズ</param>
    public static Sprite LoadScreenShotToSprite(string filename, int maxsize)
    {
        return _ReadSprite(GetPath(filename),
            (int)(((float)maxsize / Screen.height) * Screen.width),
            maxsize);
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="filename">読み込むファイル名</param>
    /// <param name="width">キャプチャした時と同じサイズ</param>
    /// <param name="height">キャプチャした時と同じサイズ</param>
    public static Sprite LoadScreenShotToSprite(string filename, int width, int height)
    {
        return _ReadSprite(GetPath(filename), width, height);
    }

    /// <summary>
    /// ファイルの読み込み
    /// </summary>
    /// <param name="path">読み込むファイルの絶対パス</param>
    /// <param name="width">キャプチャした時と同じサイズ</param>
    /// <param name="height">キャプチャした時と同じサイズ</param>
    private static Sprite _ReadSprite(string path, int width, int height)
    {
        // Returns null for a missing file, whereas _ReadTexture reads without this check.
        if(!File.Exists(path)) return null;

        //読み込み用の配列
        var bytes = ReadPngFile(path);

        //pngファイルから読み込み
        var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        if (texture.LoadImage(bytes)) {
            texture.name = "スクショ";
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
        }

        // Takes the size after LoadImage, so the sprite covers the whole decoded image rather than
        // the width and height passed in.
        var rect = new Rect(0, 0, texture.width, texture.height);
        var pivot = new Vector2(0.5f, 0.5f);

        var sp = Sprite.Create(texture, rect, pivot);
        // Names the sprite after the file without its extension, so "shot.png" gives "shot".
        sp.name = Path.GetFileNameWithoutExtension(path);

        return sp;
    }

    /// <summary>
    /// 指定したファイルを配列に読み込み
    /// </summary>
    /// <param name="path">読み込むファイルの絶対パス</param>
    private static byte[] ReadPngFile(string path)
    {
        byte[] readBinary = null;

        // Opening the file sits outside the try, so a missing file throws to the caller. Errors
        // while reading are logged and leave the result null.
        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
            try {
                BinaryReader bin = new BinaryReader(fileStream);
                // Reads the whole file in one call. The cast to int limits this to files under 2
                // GB.
                readBinary = bin.ReadBytes((int)bin.BaseStream.Length);
                bin.Close();
            } catch (Exception e) {
                Debug.LogWarning(e.Message);
            }
        }

        return readBinary;
    }

    public static void DeleteScreenShot(string filename)
    {
        // Resolves the name through GetPath, so a bare name deletes from the screenshot folder.
        File.Delete(GetPath(filename));
    }

    //指定フォルダのファイル名リストを取得
    public static List<string> GetFileNames()
    {
        //保存フォルダがなければ作る
        string directory = Path.GetDirectoryName(SSFolderPath);
        // Creating the folder here means listing does not fail on a fresh install; IsFile goes
        // through this path too.
        if (!Directory.Exists(directory)) {
            Directory.CreateDirectory(directory);
        }

        List<string> list = Directory.GetFiles(directory, "*", SearchOption.TopDirectoryOnly).ToList();

        for (var i = 0; i < list.Count; i++){
            // Keeps only the file name, so callers can pass entries straight back to GetPath.
            list[i] = Path.GetFileName(list[i]);
        }
        // Drops any entry whose name contains DS_Store, folder metadata files that are not images.
        list.RemoveAll(element => element.Contains("DS_Store"));

        // Sorts in reverse order with culture-aware comparison, so a.png, c.png, b.png become
        // c.png, b.png, a.png.
        list.Sort((a, b) => string.Compare(b, a));
        return list;
    }

    /// <summary>
    /// スク＆ショファイルを削除
    /// </summary>
    public static void DeleteScreenShot(){
        // Unlike GetFileNames, this does not create the folder first, so it throws if the folder
        // is absent. Subfolders are left alone.
        var files = Directory.GetFiles(Path.GetDirectoryName(SSFolderPath), "*", SearchOption.TopDirectoryOnly);
        for(int i = 0; i < files.Length; ++i){
            File.Delete(files[i]);
        }
    }

		public static string GetPath (string filename) {
			// A plain file name goes in the screenshot folder; a full path stands as it is.
			var b = new System.Text.StringBuilder();
			// "shot.png" becomes the ss folder under persistentDataPath plus shot.png.
			// SSFolderPath, being a full path, passes through unchanged.
			b.Append(Path.Combine(Path.GetDirectoryName(SSFolderPath), filename));
			return b.ToString();
		}

}
