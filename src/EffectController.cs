/*
 * Every frame, turns four image effects (reflection, glow, motion blur, color correction) off when
 * the quality level is below 3 and on otherwise. Unassigned effects are skipped.
 */
using UnityEngine;

public class EffectController : MonoBehaviour {
  public  Generate2DReflection  generate2dReflection;
  public  GlowEffectThreshold_26  glowEffect;
  public  MotionBlurEdge  motionBlur;
    public  ColorCorrectionEffect  colorCorrection;

  
	// Update is called once per frame
	void Update () {
		// Levels 0–2 count as low: level 2 disables all four and level 3 re-enables them. Because
		// this runs every frame, it overrides enabled flags set elsewhere.
		if (QualitySettings.GetQualityLevel() < 3) {
			  if(this.generate2dReflection!=null)
			    this.generate2dReflection.enabled = false;
			  if(this.glowEffect!=null)
			    this.glowEffect.enabled  = false;
              if(this.motionBlur!=null)
                this.motionBlur.enabled = false;
              if(this.colorCorrection!=null)
                this.colorCorrection.enabled = false;
			  
		} else {
			 if(this.generate2dReflection!=null)
			  this.generate2dReflection.enabled = true;
		 if(this.glowEffect!=null)
			  this.glowEffect.enabled  = true;
             if(this.motionBlur!=null)
                this.motionBlur.enabled = true;
             if(this.colorCorrection!=null)
                this.colorCorrection.enabled = true;
		}
	}
}
