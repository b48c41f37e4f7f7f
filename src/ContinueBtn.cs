/*
 * On click, turns the loading label opaque black, reads the saved "PlayerPoint" from ObscuredPrefs
 * and loads the level that WayFromPoint picks for that point.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ContinueBtn : MonoBehaviour {

	void OnClick () {
        // Needs an object named "LoadingSprite" with a UILabel; it is recolored just before the
        // level load begins.
        UILabel loadingSprite = (UILabel)(GameObject.Find("LoadingSprite").GetComponent(typeof(UILabel)));
        loadingSprite.color = new Color(0f, 0f, 0f, 1f);
        // With no saved value the default "P0" is used, which leads to "way1".
        string CurPoint = ObscuredPrefs.GetString("PlayerPoint", "P0");
        Application.LoadLevel(WayFromPoint(CurPoint));
	}

    /// <summary>
    /// Maps point names to level names, mostly two consecutive points per level (P0–P1 → way1,
    /// P2–P3 → way2, and so on up to P21–P22 → way11). Example: "P9" fails the first four tests and
    /// matches the fifth, so it returns "way5".
    /// </summary>
    private string WayFromPoint(string point)
    {

        if(point=="P0"||point=="P1")
        {
            return "way1";
        }
        else
        {
            if (point == "P2" || point == "P3")
            {
                return "way2";
            }
            else
            {
                if (point == "P4" || point == "P5")
                {
                    return "way3";
                }
                else
                {
                    if (point == "P6" || point == "P7")
                    {
                        return "way4";
                    }
                    else
                    {
                        // This is the only group of three points; the later groups shift by one,
                        // so P11 starts way6.
                        if (point == "P8" || point == "P9" || point=="P10")
                        {
                            return "way5";
                        }
                        else
                        {
                            if (point == "P11" || point == "P12")
                            {
                                return "way6";
                            }
                            else
                            {
                                if (point == "P13" || point == "P14")
                                {
                                    return "way7";
                                }
                                else
                                {
                                    if (point == "P15" || point == "P16")
                                    {
                                        return "way8";
                                    }
                                    else
                                    {
                                        if (point == "P17" || point == "P18")
                                        {
                                            return "way9";
                                        }
                                        else
                                        {
                                            if (point == "P19" || point == "P20")
                                            {
                                                return "way10";
                                            }
                                            else
                                            {
                                                // Any name not listed, whether empty, misspelled or
                                                // beyond P22, falls back to "way1".
                                                if (point == "P21" || point == "P22")
                                                {
                                                    return "way11";
                                                }
                                                else return "way1";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


    }
}
