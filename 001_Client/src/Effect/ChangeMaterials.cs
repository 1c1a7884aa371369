/*
 * Lets a GameObject swap all its chosen renderers between their original materials and numbered
 * variant sets. Awake picks the renderers and records each one's original materials. For every
 * entry in materials, it builds per-renderer copies that keep each slot's main texture.
 * SetNewMaterialByID applies one set, RevertMaterials restores the originals, and
 * AddOriginMaterial and DelOriginMaterial let renderers join or leave later. m_nCurrID records
 * which set is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeMaterials : MonoBehaviour
{

    /// <summary>
    /// Maps each renderer to its materials at registration, slot by slot; RevertMaterials and
    /// DelOriginMaterial put these back.
    /// </summary>
    private Dictionary<Renderer, List<Material>> m_OriginalMaterials;
    /// <summary>
    /// Maps variant id to renderer to instantiated copies, one per material slot. This component
    /// destroys the copies in DelOriginMaterial and OnDestroy.
    /// </summary>
    private Dictionary<int, Dictionary<Renderer, List<Material>>> m_OtherMaterials = new Dictionary<int, Dictionary<Renderer, List<Material>>>();
    /// <summary>
    /// int.MaxValue means that no variant is applied.
    /// </summary>
    private int m_nCurrID = int.MaxValue;
    /// <summary>
    /// Template material for each id, kept so that renderers added later get copies of the same
    /// variant.
    /// </summary>
    private Dictionary<int, Material> m_OtherMaterialConfig = new Dictionary<int, Material>();

    public int nCurrID { get { return m_nCurrID; } }
    public Material[] materials;
    public Renderer[] renderersNeedChangeMat;
    public bool useSelfRenderer; // 使用自身的MeshRenderer
    private Renderer[] renderers;

    public bool Inited { get; private set; }

    void Awake()
    {
        // With no explicit list and useSelfRenderer off, every child Renderer is used. With
        // useSelfRenderer on, only this object's MeshRenderer is used. Otherwise, the assigned
        // list is used.
        if(!useSelfRenderer && (renderersNeedChangeMat == null || renderersNeedChangeMat.Length == 0))
        {
            renderers = gameObject.GetComponentsInChildren<Renderer>();
        }
        else if (useSelfRenderer)
        {
            renderers = new Renderer[] { GetComponent<MeshRenderer>() };
        }
        else
        {
            renderers = renderersNeedChangeMat;
        }
        OnChangeOriginalMaterials();
        Inited = true;
    }

    public void AddOriginMaterial(Renderer r)
    {
        // A renderer that is already registered is left alone with a warning.
        if (m_OriginalMaterials.ContainsKey(r))
        {
            Cool.Global.Log.Warning("Renderer {0} 已在 OriginalMaterial 中存在", r.name);
            return;
        }
        m_OriginalMaterials.Add(r, new List<Material>(r.materials));
        // Builds copies for each existing variant that keep this renderer's textures, then shows
        // the active variant at once so the new renderer matches the others.
        foreach(var other in m_OtherMaterials)
        {
            if (other.Value.ContainsKey(r))
            {
                Cool.Global.Log.Assert(false, "Renderer {0} 已存在", r.name);
                return;
            }
            var rList = new List<Material>();
            for (int i = 0; i < r.materials.Length; ++i)
            {
                Material m = Instantiate(m_OtherMaterialConfig[other.Key]);
                m.mainTexture = r.materials[i].mainTexture;
                rList.Add(m);
            }
            other.Value.Add(r, rList);
        }
        if(m_nCurrID != int.MaxValue)
        {
            r.materials = m_OtherMaterials[m_nCurrID][r].ToArray();
        }
    }

    public void DelOriginMaterial(Renderer r)
    {
        List<Material> rList;
        if (m_OriginalMaterials.TryGetValue(r, out rList))
        {
            // The originals go back on the renderer before its variant copies are destroyed.
            r.materials = rList.ToArray();
            m_OriginalMaterials.Remove(r);
            foreach(var item in m_OtherMaterials)
            {
                List<Material> otherList;
                if (item.Value.TryGetValue(r, out otherList))
                {
                    for (int i = 0; i < otherList.Count; ++i)
                        Destroy(otherList[i]);
                }
                item.Value.Remove(r);
            }
        }
    }

    private void OnChangeOriginalMaterials()
    {
        // On a later call, the stored originals are kept but take the renderers' current main
        // textures slot by slot, so each stored list needs at least as many slots as the renderer
        // has now.
        if(m_OriginalMaterials != null)
        {
            foreach(var item in m_OriginalMaterials)
            {
                Material[] ms = item.Key.materials;
                for (int i = 0; i < ms.Length; ++i)
                {
                    item.Value[i].mainTexture = ms[i].mainTexture;
                }
            }
        } 
        else
        {
            m_OriginalMaterials = new Dictionary<Renderer, List<Material>>();
            foreach(var r in renderers)
            {
                List<Material> rList = new List<Material>(r.materials);
                m_OriginalMaterials.Add(r, rList);
            }
        }

        // Variant sets are rebuilt from the materials array, with each index as its id, and then
        // the active id is reapplied.
        m_OtherMaterials.Clear();
        if(materials != null)
        {
            for(int i = 0; i < materials.Length; ++i)
            {
                AddNewMaterials(i, materials[i]);
            }
        }

        if(m_nCurrID != int.MaxValue)
            DoSetNewMaterialByID(m_nCurrID);
    }

    public void AddNewMaterials(int id, string szShaderPath)
    {
        // Builds the template from a shader that ShaderManager finds by path.
        Material m = new Material(Cool.ShaderManager.Instance.FindShader(szShaderPath));
        AddNewMaterials(id, m);
    }

    public void AddNewMaterials(int id, Material newMaterial)
    {
        // Every registered renderer gets one copy per material slot, each with that slot's main
        // texture. An id that is already present makes Dictionary.Add throw.
        Dictionary<Renderer, List<Material>> rm = new Dictionary<Renderer, List<Material>>();
        foreach (var r in m_OriginalMaterials.Keys)
        {
            List<Material> rList = new List<Material>();
            rm.Add(r, rList);
            foreach (var m in r.materials)
            {
                Material _m = Instantiate(newMaterial);
                _m.mainTexture = m.mainTexture;
                rList.Add(_m);
            }
        }
        m_OtherMaterials.Add(id, rm);
        m_OtherMaterialConfig[id] = newMaterial;
    }

    public void SetNewMaterialByID(int id)
    {
        // The same id is a no-op. An unknown id leaves the materials and m_nCurrID unchanged.
        if (id == m_nCurrID)
            return;
        DoSetNewMaterialByID(id);
    }

    private void DoSetNewMaterialByID(int id)
    {
        Dictionary<Renderer, List<Material>> rm = null;
        if (m_OtherMaterials.TryGetValue(id, out rm))
        {
            m_nCurrID = id;
            SetMaterials(rm);
        }
    }

    public void RevertMaterials()
    {
        // Nothing to do when the originals are already showing.
        if (m_nCurrID == int.MaxValue)
            return;
        if (m_OriginalMaterials != null)
        {
            m_nCurrID = int.MaxValue;
            SetMaterials(m_OriginalMaterials);
        }
    }

    private void OnDestroy()
    {
        // Destroys every instantiated variant copy; the stored originals are only forgotten.
        m_OriginalMaterials.Clear();
        foreach(var m in m_OtherMaterials)
        {
            foreach(var r in m.Value)
            {
                for(int j = 0; j < r.Value.Count; ++j)
                {
                    Destroy(r.Value[j]);
                }
            }
        }
        m_OtherMaterials.Clear();
    }

    public static ChangeMaterials Get(GameObject go)
    {
        // Returns the existing component, or adds one.
        ChangeMaterials cm = go.GetComponent<ChangeMaterials>();
        if(cm == null)
        {
            cm = go.AddComponent<ChangeMaterials>();
        }
        return cm;
    }

    public static Dictionary<Renderer, Material> ChangeMaterial(GameObject go, Material newMaterial)
    {
        // A one-off swap outside the id system. Each child renderer's main material is replaced by
        // a copy of newMaterial that keeps the old main texture, and the returned map holds the
        // previous materials for restoring.
        Renderer[] rs = go.GetComponentsInChildren<Renderer>();
        Dictionary<Renderer, Material> rm = new Dictionary<Renderer, Material>();
        foreach(var r in rs)
        {
            var m = r.material;
            rm.Add(r, m);
            r.material = Instantiate(newMaterial);
            r.material.mainTexture = m.mainTexture;
        }
        return rm;
    }

    public static void SetMaterials(Dictionary<Renderer, List<Material>> rm)
    {
        foreach(var m in rm)
        {
            // Assigns an array copy of each list.
            m.Key.materials = m.Value.ToArray();
        }
    }

    /// <summary>
    /// Editor context-menu shortcut that applies variant 0.
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        SetNewMaterialByID(0);
    }
}
