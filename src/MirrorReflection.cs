/*
 * In Awake, creates a square render texture sized by the saved "mirrorquality" value, makes this
 * object's camera render into it, and shows it on MirrorMaterial as _MainTex.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MirrorReflection : MonoBehaviour
{

    public bool m_DisablePixelLights = true;
    public int m_TextureSize = 128;
    public float m_ClipPlaneOffset = 0.07F;
    public bool m_DisableTreesAndDetails = true;

    private static bool s_InsideRendering = false;

    private RenderTexture m_ReflectionTexture;
    public Material MirrorMaterial;
    int c;

    public void Awake()
    {
        // The saved value overrides the inspector m_TextureSize. For example, 256 gives a 256×256
        // texture with a 16-bit depth buffer, and with nothing saved it is 128.
        m_TextureSize = ObscuredPrefs.GetInt("mirrorquality", 128);
        m_ReflectionTexture = new RenderTexture(m_TextureSize, m_TextureSize, 16);
        m_ReflectionTexture.name = "__MirrorReflection" + GetInstanceID();
        m_ReflectionTexture.isPowerOfTwo = true;
        m_ReflectionTexture.hideFlags = HideFlags.DontSave;

        camera.targetTexture = m_ReflectionTexture;

        MirrorMaterial.SetTexture("_MainTex", m_ReflectionTexture);
    }

    // DontSave keeps the texture past this object, so it is destroyed with it.
    void OnDestroy()
    {
        DestroyImmediate(m_ReflectionTexture);
    }

}
