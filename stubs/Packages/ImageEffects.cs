// Stand-ins for the image-effect components that EffectController turns on and off. Nothing is drawn.
using UnityEngine;

public class Generate2DReflection : MonoBehaviour { }
public class GlowEffectThreshold_26 : MonoBehaviour { }
public class MotionBlurEdge : MonoBehaviour { }
public class ColorCorrectionEffect : MonoBehaviour { }
