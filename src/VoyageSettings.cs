/*
 * Measures frame rate, applies stored display settings and, when enabled, tunes detail to the
 * measured rate. Update averages frames over updateInterval into fps, which OnGUI can show and
 * UpdateDetail checks every few seconds to raise or lower detail one step at a time through
 * SetDetailLevel. UpdateSettings reads quality, far clip, FPS display, sky, shadows, clouds and
 * hands from ObscuredPrefs and applies them; the console's "update" command calls it. The shadows
 * and far_clip fields are shared, so automatic detail continues from whatever UpdateSettings or
 * Start last set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class VoyageSettings : MonoBehaviour
{
    /// <summary>
    /// Seconds per averaging window for fps.
    /// </summary>
    public float updateInterval = 0.5F;
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    public Vector2 LabelPosition;
    /// <summary>
    /// Average of the last completed window; it stays 0 until the first window ends.
    /// </summary>
    private float fps;
    private string format;
    private bool shadows = true;
    private bool showFPS;
    private bool autodetail;
    private float lastUpdateDetailTime = 0;
    private int detailLevel = 0;
    private bool defaultShadows;
    private TOD_Sky Sky;
    private float far_clip;
    private float default_far_clip;
    private int sky_setup = -1;
	void Start()
    {
        timeleft = updateInterval;

        // Automatic detail is on when unset; any stored value other than 1 turns it off.
        int v = ObscuredPrefs.GetInt("autodetail", 1);
        this.autodetail = (v == 1);
        lastUpdateDetailTime = Time.timeSinceLevelLoad;

        Sky = (TOD_Sky)(GameObject.Find("Sky").GetComponent(typeof(TOD_Sky)));

        // At start only a stored far clip above 100 is applied. far_clip then tracks the real far
        // plane, and default_far_clip keeps the scene's own value, which caps boosting.
        far_clip = ObscuredPrefs.GetInt("farclip", -1);
        default_far_clip = Camera.main.farClipPlane;
        if (far_clip > 100)
        {
            Camera.main.farClipPlane = far_clip;
        }
        // A stored 80 is ignored here, and far_clip becomes the scene's own far plane.
        far_clip = Camera.main.farClipPlane;
	}
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Summing timeScale / deltaTime and then dividing by frames gives the mean rate: 30 frames
        // at 1/60 s with timeScale 1 sum to 1800, so fps is 60. A timeScale of 0 reads as 0 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {

            fps = accum / frames;
            format = System.String.Format("{0:F2} FPS", fps);

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
        // Called every frame; UpdateDetail itself limits changes to one check per three seconds.
        if (autodetail)
        {
            this.UpdateDetail();
        }
    }
    void OnGUI()
    {
        if (showFPS)
        {
            Color backupColor = GUI.color;
            // Under 10 FPS is red, 10 to under 16 is yellow, otherwise white; the previous colour
            // is restored so later GUI drawing is not tinted.
            if (fps < 10)
            {
                GUI.color = Color.red;
            }
            else if (fps < 16)
            {
                GUI.color = Color.yellow;
            }
            else
            {
                GUI.color = Color.white;
            }
            GUI.Label(new Rect(LabelPosition.x, LabelPosition.y, 400, 100), format);
            GUI.color = backupColor;
        }
    }
    public void UpdateSettings()
    {
        int Quality = ObscuredPrefs.GetInt("quality", -1);
        // -1 means unset, and the level is changed only when it differs from the current one.
        if ((Quality > -1) && (QualitySettings.GetQualityLevel() != Quality))
        {
            QualitySettings.SetQualityLevel(Quality);
        }
        int farclip = ObscuredPrefs.GetInt("farclip", -1);
        // Unlike Start, any value of 0 or more is applied here, including small ones, and
        // automatic detail steps on from it.
        if (farclip > -1)
        {
            Camera.main.farClipPlane = farclip;
            far_clip = farclip;
        }
        // Only a stored 1 shows the counter.
        int fps = ObscuredPrefs.GetInt("fps", 0);
        this.showFPS = (fps == 1);

        int sky = ObscuredPrefs.GetInt("sky", -1);
        TOD_Sky Sky = (TOD_Sky)(GameObject.Find("Sky").GetComponent(typeof(TOD_Sky)));
        // 0 hides the Clouds renderer and deactivates Billboards if they exist, and 1 to 3 set
        // cloud and mesh quality together; any other value, including unset -1, leaves the sky as
        // it is.
        switch (sky)
        {
            case 0:
                if (GameObject.Find("Clouds"))
                {
                    GameObject.Find("Clouds").renderer.enabled = false;
                }
                if (GameObject.Find("Billboards"))
                {
                    GameObject.Find("Billboards").SetActive(false);
                }
                sky_setup = 0;
                break;
            case 1:
                Sky.CloudQuality = TOD_CloudQualityType.Low;
                Sky.MeshQuality = TOD_MeshQualityType.Low;
                break;
            case 2:
                Sky.CloudQuality = TOD_CloudQualityType.Medium;
                Sky.MeshQuality = TOD_MeshQualityType.Medium;
                break;
            case 3:
                Sky.CloudQuality = TOD_CloudQualityType.High;
                Sky.MeshQuality = TOD_MeshQualityType.High;
                break;
        }

        int sh = ObscuredPrefs.GetInt("shadows", -1);
        // 0 removes and 1 softens shadows on every Light found, and the shadows field is set to
        // match so automatic detail starts from this state. A stored 2 sets the field false but
        // leaves the lights unchanged.
        if (sh > -1)
        {
            defaultShadows = (sh == 1);
            this.shadows = defaultShadows;
            Light[] lights = FindObjectsOfType(typeof(Light)) as Light[];
            foreach (Light l in lights)
            {
                if (sh == 0)
                {
                    l.shadows = LightShadows.None;
                }
                if (sh == 1)
                {
                    l.shadows = LightShadows.Soft;
                }
            }
        }

        // Any positive value shows the clouds, and 0 hides them.
        int cl = ObscuredPrefs.GetInt("clouds", -1);
        if ((cl > -1) && GameObject.Find("Clouds"))
        {
            GameObject.Find("Clouds").renderer.enabled = inttobool(cl);
        }

        // Outside the garage level the car's hands follow "hands": 0 hides them, unset or 1 shows
        // them, and other values leave them as they are; nothing happens if the controller has no
        // Hands.
        if (Application.loadedLevelName != "garage")
        {
            Highway h = (Highway)(GameObject.Find("highway").GetComponent(typeof(Highway)));

            AxisCarController acc = (AxisCarController)(h.car.GetComponent(typeof(AxisCarController)));

            int hands = ObscuredPrefs.GetInt("hands", -1);
            if (acc.Hands)
            {
                if (hands == 0)
                {
                    acc.Hands.gameObject.SetActive(false);
                }
                else if ((hands == -1) || (hands == 1))
                {
                    acc.Hands.gameObject.SetActive(true);
                }
            }
        }
    }
    private bool inttobool(int v)
    {
        // Positive is true; zero and negatives are false.
        if (v > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    private void UpdateDetail()
    {
        // Runs only once more than 3 seconds have passed since the last check: under 20 FPS lowers
        // detail one step, over 40 raises it, and 20 to 40 changes nothing; the timer restarts in
        // every case.
        if ((Time.timeSinceLevelLoad - lastUpdateDetailTime) > 3)
        {
            if (fps < 20)
            {
                SetDetailLevel(false);
            }
            if (fps > 40)
            {
                SetDetailLevel(true);
            }
            lastUpdateDetailTime = Time.timeSinceLevelLoad;
        }
    }
    /// <summary>
    /// Each call changes at most one thing. Raising goes through clouds, then shadows, then sky
    /// mesh, then far plane +50 until it reaches default_far_clip. Lowering goes through clouds,
    /// shadows, mesh, then far plane -100 while above 300. For example, 350 drops to 250 and then
    /// stops.
    /// </summary>
    private void SetDetailLevel(bool boost)
    {
        // res marks that one step was taken, so each later stage is skipped.
        bool res = false;
        if (boost)
        {
            switch (Sky.CloudQuality)
            {
                case TOD_CloudQualityType.Low:
                    Sky.CloudQuality = TOD_CloudQualityType.Medium;
                    res = true;
                    break;
                case TOD_CloudQualityType.Medium:
                    Sky.CloudQuality = TOD_CloudQualityType.High;
                    res = true;
                    break;
            }
            if ((!res) && (!shadows))
            {
                turnShadows(true);
                res = true;
            }
            if (!res)
            {
                switch (Sky.MeshQuality)
                {
                    case TOD_MeshQualityType.Low:
                        Sky.MeshQuality = TOD_MeshQualityType.Medium;
                        res = true;
                        break;
                    case TOD_MeshQualityType.Medium:
                        Sky.MeshQuality = TOD_MeshQualityType.High;
                        res = true;
                        break;
                }
            }
            // The check comes before adding, so the plane can pass default_far_clip: at 980 with a
            // default of 1000 it goes to 1030.
            if ((!res) && (far_clip < default_far_clip))
            {
                far_clip = far_clip + 50f;
                Camera.main.farClipPlane = far_clip;
                res = true;
            }
        }
        else
        {
            switch (Sky.CloudQuality)
            {
                case TOD_CloudQualityType.High:
                    Sky.CloudQuality = TOD_CloudQualityType.Medium;
                    res = true;
                    break;
                case TOD_CloudQualityType.Medium:
                    Sky.CloudQuality = TOD_CloudQualityType.Low;
                    res = true;
                    break;
            }
            if ((!res) && (shadows))
            {
                turnShadows(false);
                res = true;
            }
            if (!res)
            {
                switch (Sky.MeshQuality)
                {
                    case TOD_MeshQualityType.High:
                        Sky.MeshQuality = TOD_MeshQualityType.Medium;
                        res = true;
                        break;
                    case TOD_MeshQualityType.Medium:
                        Sky.MeshQuality = TOD_MeshQualityType.Low;
                        res = true;
                        break;
                }
            }
            if ((!res) && (far_clip > 300))
            {
                far_clip = far_clip - 100f;
                Camera.main.farClipPlane = far_clip;
                res = true;
            }
        }
    }
    private void turnShadows(bool isOn)
    {
        // Applies the same mode to every Light returned and records it in shadows, which
        // SetDetailLevel reads to choose its next step.
        Light[] lights = FindObjectsOfType(typeof(Light)) as Light[];
        foreach (Light l in lights)
        {
            if (!isOn)
            {
                l.shadows = LightShadows.None;
            }
            if (isOn)
            {
                l.shadows = LightShadows.Soft;
            }
        }
        shadows = isOn;
    }
}
