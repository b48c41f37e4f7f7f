/*
 * Gives each upgrade button a name from the highway's upgrades list and shows or hides the
 * upgrades panel.
 */
using UnityEngine;

public class UpgradeButtons : MonoBehaviour {
	
	public Transform[] bu;
	
	public void SetupUpgradeButtons () {
		int Cnt = 0;
		
		Highway h = (Highway) GameObject.Find ("highway").GetComponent (typeof (Highway));
		
		// The button at index i gets the i-th name, so bu needs at least as many entries as
		// h.upgrades.
		foreach (string u in h.upgrades) {
			UpgradeButton ub = (UpgradeButton) bu[Cnt].gameObject.GetComponent(typeof(UpgradeButton));
			ub.upgrade_caption = u;
			ub.Init();
			
			Cnt++;
		}
	}
	
	public void ShowHideUpgrades(bool bShow) {
		gameObject.transform.FindChild("UpgradesPanelIN").gameObject.SetActive(bShow);
	}
	
}
