using UnityEngine;

/// <summary>
/// Holds a part name with its English and Russian shop captions.
/// </summary>
public class UpgradeInShop : MonoBehaviour {
	
	public string UgradeName;		//Patch name to sell in Shop
	public string ENLabel;
	public string RULabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
