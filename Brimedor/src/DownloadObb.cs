/*
 * Startup step for Android builds that keep their data in an expansion OBB file. On Awake it keeps
 * the app running in the background and checks for the main OBB. If the file is found it loads
 * scene 1 at once; otherwise it asks the downloader to fetch it, polls until the path appears,
 * loads the file through WWW and, on success, loads scene 1. On other platforms it does nothing.
 */
using System.Collections;
using UnityEngine;

public class DownloadObb : MonoBehaviour
{
    /// <summary>
    /// Static, so the expansion path found at startup is visible to the polling coroutine and to
    /// other code.
    /// </summary>
    public static string expPath;

    /// <summary>
    /// Ensures the OBB is loaded only once, even if loadLevel is started more than once.
    /// </summary>
    private bool downloadStarted;

    public DownloadObb()
    {
    }

    public void Awake()
    {
        Application.runInBackground = true;
        base.StartCoroutine("InitializeGame");
    }

    public void InitializeGame()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            return;
        }
        expPath = GooglePlayDownloader.GetExpansionFilePath();
        string mainOBBPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        if (expPath != null && mainOBBPath != null)
        {
            Application.LoadLevel(1);
        }
        else
        {
            base.StartCoroutine(this.StartDownloadObb());
        }
    }

    /// <summary>
    /// Checks every 0.1 seconds with no timeout, so the loop runs until the downloader reports a
    /// main OBB path. A load error leaves the player on the current scene.
    /// </summary>
    protected IEnumerator loadLevel()
    {
        string str;
        do
        {
            yield return new WaitForSeconds(0.1f);
            str = GooglePlayDownloader.GetMainOBBPath(expPath);
        }
        while (str == null);
        if (!downloadStarted)
        {
            downloadStarted = true;
            WWW wWW = WWW.LoadFromCacheOrDownload(string.Concat("file://", str), 0);
            yield return wWW;
            if (wWW.error == null)
            {
                Application.LoadLevel(1);
            }
        }
    }

    public IEnumerator StartDownloadObb()
    {
        GooglePlayDownloader.FetchOBB();
        // Waits for the end of the frame after starting the fetch, then starts polling.
        yield return new WaitForEndOfFrame();
        base.StartCoroutine(this.loadLevel());
    }
}
