using UnityEngine;

public class HZAds : MonoBehaviour {
	
	public string publisher_id;
	public enum HZAdMode
	{
		hzInitialize,
		hzInterstitial,
		hzBanner,
		hzVideo
	}

	public HZAdMode mode = HZAdMode.hzInterstitial;
	
	// Use this for initialization
	void Awake () {
		if (mode == HZAdMode.hzInitialize)
		{
			HeyzapAds.start(publisher_id, HeyzapAds.FLAG_NO_OPTIONS);
		}
	}
	void Start()
	{
		switch (mode)
		{
		case HZAdMode.hzInterstitial:
#if UNITY_EDITOR
#else
			UnityEngine.Debug.Log ("---------------------------HZSHOWINTERSTITIAL.begin---------------------------");
			HZInterstitialAd.show("default");
			UnityEngine.Debug.Log ("---------------------------HZSHOWINTERSTITIAL.end---------------------------");
#endif
			break;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
}
