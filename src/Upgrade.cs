/*
 * Data for one upgrade: its kind, captions and engine factors, plus the names it requires and the
 * names it removes.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour {
	
	public string	kind;
	
	public string	cap_rus;
	public string	cap_eng;
	
	public float 	k_powa;
	public float 	k_powa_rmp;
	public float 	k_max_rmp;
	public float 	k_moment;
	public float 	k_moment_rmp;
	
	public bool		installed;
	
	public string[]	requireList;
	public string[]	deleteList;
	
}
