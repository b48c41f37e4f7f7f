/*
 * Scrolls the main texture of three material groups. Each group shares one offset, and that offset
 * grows by the group's direction vector every second.
 */
using UnityEngine;

public class MidatorAnimateMaterial : MonoBehaviour {
	
	public Material[] materialsGroup1;
	public Material[] materialsGroup2;
	public Material[] materialsGroup3;
	
	public Vector2 Group1_AnimationDirection;
	public Vector2 Group2_AnimationDirection;
	public Vector2 Group3_AnimationDirection;
	
	private Vector2 offset1;
	private Vector2 offset2;
	private Vector2 offset3;
	
	/// <summary>
	/// Offsets keep growing and never wrap. For example, a direction of (0.5, 0) gives an offset of
	/// (1, 0) after two seconds, and every material in that group gets it.
	/// </summary>
	void Update () 
	{
		offset1 = offset1 + Group1_AnimationDirection * Time.deltaTime;
		offset2 = offset2 + Group2_AnimationDirection * Time.deltaTime;
		offset3 = offset3 + Group3_AnimationDirection * Time.deltaTime;
				
		foreach (Material m in materialsGroup1)
        {
            m.SetTextureOffset("_MainTex", offset1);
        }
		
		foreach (Material m in materialsGroup2)
        {
            m.SetTextureOffset("_MainTex", offset2);
        }
				
		foreach (Material m in materialsGroup3)
        {
            m.SetTextureOffset("_MainTex", offset3);
        }
	}
}
