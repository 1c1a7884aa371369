/*
 * Gives a logic object access to a ChangeMaterials component on its view GameObject. AfterInit
 * caches the view component. Once the view has loaded, OnMsg_LoadViewFinished finds or adds
 * ChangeMaterials, and the forwarding methods all depend on that step having run. Shutdown
 * destroys the ChangeMaterials component.
 */
using Cool;
using System;
using Cool.Share;
using UnityEngine;

namespace Cool
{
    public class CMaterialComp : LogicGameObjComp
    {
        public CMaterialComp()
        {
        }

        public LogicGameObjViewComp ViewComp { get; private set; }

        private ChangeMaterials m_ChangeMaterials;
        public ChangeMaterials ChangeMaterials { get { return m_ChangeMaterials; } set { m_ChangeMaterials = value; } }

        public override void AfterInit()
        {
            base.AfterInit();

            ViewComp = GetComp<LogicGameObjViewComp>();
        }

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.CMaterial;
        }

        protected virtual void OnMsg_LoadViewFinished()
        {
            GameObject go = ViewComp.gameObject;
            // Reuses a ChangeMaterials already on the view object and adds one only when none is
            // found.
            m_ChangeMaterials = go.GetComponent<ChangeMaterials>();
            if (m_ChangeMaterials == null)
            {
                m_ChangeMaterials = go.AddComponent<ChangeMaterials>();
            }
        }

        public void RevertMaterials()
        {
            m_ChangeMaterials.RevertMaterials();
        }

        public void SetNewMaterialByID(int nMaterialID)
        {
            m_ChangeMaterials.SetNewMaterialByID(nMaterialID);
        }

        public void AddNewMaterials(int id, string szShaderPath)
        {
            m_ChangeMaterials.AddNewMaterials(id,szShaderPath);
        }
        public void AddNewMaterials(int id, Material material)
        {
            m_ChangeMaterials.AddNewMaterials(id, material);
        }
        public void AddOriginMaterial(Renderer r)
        {
            m_ChangeMaterials.AddOriginMaterial(r);
        }
        public void DelOriginMaterial(Renderer r)
        {
            m_ChangeMaterials.DelOriginMaterial(r);
        }

        public int nCurrMaterialID
        {
            get
            {
                if (m_ChangeMaterials != null)
                {
                    return m_ChangeMaterials.nCurrID;
                }
                // Yields int.MaxValue while no ChangeMaterials is attached, which is the case
                // before the view loads and after Shutdown.
                return int.MaxValue;
            }
        }
        public override void Shutdown()
        {
            base.Shutdown();

            if (m_ChangeMaterials != null)
            {
                // Destroys only the component, not the view GameObject, then clears the reference
                // so nCurrMaterialID falls back to int.MaxValue.
                UnityEngine.Object.Destroy(m_ChangeMaterials);

                m_ChangeMaterials = null;
            }
        }
    }
}
