/*
 * Scrolls the listed materials' main texture along U. One shared offset drops by deltaTime/5 per
 * material each frame and resets to 0 at -5.
 */
using UnityEngine;

public class MidatorMoveTexture : MonoBehaviour {
	
	public Material[] moveTextureMaterials;
	float offset = 0;
	
	void Update()
	{
	   foreach (Material m in moveTextureMaterials)
        {
			offset -= Time.deltaTime / 5.0f;
			if (offset <= -5)
				offset = 0;
            m.SetTextureOffset("_MainTex", new Vector2(offset,0));
        }
	}
}
