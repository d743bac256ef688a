/*
 * Captures the rendered screen to a timestamped PNG in persistent storage and, outside the editor,
 * passes it to Android's share chooser through JNI. ShareScreenshotMethod starts the capture
 * coroutine only when isProcessing shows none is running. The coroutine waits for the end of the
 * frame so ReadPixels sees the finished image. ShareImage then builds an ACTION_SEND intent whose
 * stream is a FileProvider URI with read permission granted.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareScreenshot : MonoBehaviour
{

    /// <summary>
    /// Set while a capture runs so repeated taps do not start overlapping coroutines.
    /// </summary>
    private bool isProcessing;
    private bool save;

    private string shareText = string.Empty;
    private string gameLink = string.Empty;
    private string subject = "Word Tiles";
    private string imageName = "Share";

    public void ShareScreenshotMethod()
    {
        AudioScript.instance.PlaySound(0);
        if (!isProcessing)
        {
            StartCoroutine(CaptureScreenshot());
        }
    }

    public IEnumerator CaptureScreenshot()
    {
        // Set only here; both this coroutine and ShareImage clear it afterwards.
        isProcessing = true;

        // wait for graphics to render
        yield return new WaitForEndOfFrame();



        // create the texture
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        // put buffer into texture
        screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        // Encodes the full-screen RGB capture; e.g. a 1080 by 1920 screen gives one PNG of that
        // size.
        byte[] dataToSave = screenTexture.EncodeToPNG();

        // The name carries the local time to the second, so two captures in the same second write
        // to the same file.
        string destination = Path.Combine(Application.persistentDataPath, "WordTiles" + System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        // Open Native Share call here  
        if (!Application.isEditor)
        {
            // The share step uses Android classes and is skipped in the editor, though the file is
            // still written there.
            ShareImage(destination);
        }

        isProcessing = false;
    }

    private void ShareImage(string destination)
    {
        Debug.Log("Sharing Image: " + destination);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Word Tiles");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Word Tiles");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", destination);


        // The authority is the app identifier plus ".fileprovider", and it has to match a provider
        // declared for the app for getUriForFile to return a URI.
        AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", fileObject);

        bool fileExist = true;
        Debug.Log("File exist : " + fileExist);
        if (fileExist)
        {
            // The stream extra and read-permission flag let the receiving app open the content URI
            // of the PNG.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
        }

        // Wraps the intent in a system chooser titled "Share Via", so the user picks the target
        // app.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);

        isProcessing = false;
    }

    /// <summary>
    /// Reads Build.VERSION.SDK_INT through raw JNI and returns the device's Android API level.
    /// </summary>
    public int GetSDKLevel()
    {
        var clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
        var fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
        var sdkLevel = AndroidJNI.GetStaticIntField(clazz, fieldID);
        return sdkLevel;
    }
}
