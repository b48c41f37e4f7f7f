using UnityEngine;

public class EasyCloudsAdapter : MonoBehaviour {
    Shader CloudsEasy;

	// Use this for initialization
	void Start () {
        // Reading materials gives this renderer its own copies; only the first one's shader is
        // kept.
        CloudsEasy = this.renderer.materials[0].shader;
	}
	
	// Update is called once per frame
	void Update () {
	}
   
}
