/*
 * Stores a renderer's lightmap index and scale-offset with SaveSettings, and applies them back
 * with LoadSettings.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class MeshLightmapSetting : MonoBehaviour
{
    [HideInInspector]
    public int lightmapIndex;
    [HideInInspector]
    public Vector4 lightmapScaleOffset;

    public void SaveSettings()
    {
		Renderer r					= GetComponent<Renderer>();
        lightmapIndex				= r.lightmapIndex;
        lightmapScaleOffset			= r.lightmapScaleOffset;
    }

    public void LoadSettings()
    {

		Renderer r					= GetComponent<Renderer>();
		r.lightmapIndex				= lightmapIndex;
		r.lightmapScaleOffset		= lightmapScaleOffset;
    }

    /// <summary>
    /// Runs in edit mode too. In play mode, the component removes itself after restoring the
    /// values.
    /// </summary>
    void Start()
    {
        LoadSettings();
        if (Application.isPlaying)
            Destroy(this);
    }
}
