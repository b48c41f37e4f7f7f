/*
 * Splash screen that makes sure the Android expansion (OBB) file is present before loading scene
 * 1. Start checks the expansion path and the main OBB and loads at once if both exist. Otherwise
 * Update keeps polling GooglePlayDownloader, starts a single download and loads scene 1 once the
 * main OBB appears. Meanwhile the splash brightness pulses.
 */
using UnityEngine;

public class DownloadObbExample : MonoBehaviour {

    public UITexture splash;
    public GUIStyle gstyle;
    public GUIStyle bstyle;
    string expPath;
    string mainPath;
    /// <summary>
    /// started keeps LoadLevel(1) from being called more than once; started_cache makes FetchOBB
    /// get requested only once.
    /// </summary>
    bool started;
    bool started_cache;

    public UILabel message;

    void Start()
    {
        message.text = "Checking cache..";
        // In the Windows editor, and on any platform other than Android, nothing is set here.
        // expPath then stays null and Update shows the storage message.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {

        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                expPath = GooglePlayDownloader.GetExpansionFilePath();
                if (expPath != null)
                {
                    mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

                    if (mainPath != null)
                    {
                        message.text = "Cache ok. Loading..";
                        started = true;
                        Application.LoadLevel(1);
                    }
                }
            }
        }
    }

    void Update()
    {
        {
            // Brightness swings between 0.5 and 1.0 at 10 radians per second, about 1.6 pulses per
            // second.
            float a = 0.75f + 0.25f * Mathf.Sin(Time.timeSinceLevelLoad * 10.0f);
            splash.color = new Color(a, a, a);
        }
        {
            if (expPath == null)
            {
                message.text = "External storage is not available!";
            }
            else
            {
                mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                if (mainPath == null)
                {
                    if(started_cache==false)
                    {
                       message.text = "Downloading cache..";
                       started_cache = true; 
                       GooglePlayDownloader.FetchOBB();
                    }
                   
                }
                else
                {
                    // Once the OBB is found, both paths are fetched again and must still be
                    // non-null before the load.
                    expPath = GooglePlayDownloader.GetExpansionFilePath();
                    if (expPath != null)
                    {
                        mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);


                        if (mainPath != null)
                        {
                            if (started == false)
                            {
                                started = true;
                                Application.LoadLevel(1);
                            }
                        }
                    }
                }
            }
        }
    }
}
