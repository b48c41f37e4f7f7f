/*
 * Hides every renderer under theObject while something is inside this object's trigger, and shows
 * them again when it leaves.
 */
using UnityEngine;

public class DisableObjects : MonoBehaviour {

    public GameObject theObject;
  	private Renderer[] renders;
	
	void Start(){
	  // The list is gathered once, so renderers added later are not toggled.
	  Component[] array = theObject.transform.GetComponentsInChildren (typeof(Renderer));
		this.renders = new Renderer[array.Length];
      	for(int i = 0; i < array.Length; i++)
		{
		this.renders[i] = (array[i] as Renderer);
		}
      if (this.renders == null)
		{
         this.renders = new Renderer[0];
		}
	}

	void  OnTriggerEnter (){
      
		for(int i = 0; i < this.renders.Length; i++){
		  this.renders[i].enabled = false;
		}
	}
		

   
	void  OnTriggerExit (){
      
		for(int i = 0; i < this.renders.Length; i++){
		  this.renders[i].enabled = true;
		}
	}
}
