// Stand-in for the bl_MiniMap plug-in (bl_MiniMap, bl_MiniMapItem, bl_MiniMapUtils): the minimap keeps the world it
// maps and the object it follows, each item its circle radius and whether it is hidden. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    internal Vector3 m_WorldCenter;
    internal Vector2 m_WorldSize;
    internal GameObject m_Target;
    internal bool m_WorldConfigured;

    /// <summary>The part of the world the map shows: its center and its size on the ground (x, z).</summary>
    public void SetWorldInfo(Vector3 center, Vector2 size)
    {
        m_WorldCenter = center;
        m_WorldSize = size;
        m_WorldConfigured = false;
    }

    /// <summary>The object the map follows.</summary>
    public void SetTarget(GameObject target) { m_Target = target; }

    /// <summary>Fits the map to the world info last set.</summary>
    public void ConfigureWorlTarget() { m_WorldConfigured = true; }
}

public class bl_MiniMapItem : MonoBehaviour
{
    internal float m_CircleRadius;
    internal bool m_Hidden;

    public void UpdateCircleRadius(float radius) { m_CircleRadius = radius; }
    public void HideItem() { m_Hidden = true; }
}

public static class bl_MiniMapUtils
{
    /// <summary>The scene's minimap (null when none is active).</summary>
    public static bl_MiniMap GetMiniMap() { return Object.FindObjectOfType<bl_MiniMap>(); }
}
