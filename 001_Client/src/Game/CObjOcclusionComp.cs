/*
 * Each Breath, checks whether this object is in the main camera's view and not cut off from the
 * local fighter by BlockEnv geometry, then swaps its materials through CMaterialComp. It uses
 * material ID 0 when a BlockEnv collider other than the object sits between the camera and the
 * object, ID 1 when nothing blocks, and the original materials once the object leaves view. It
 * needs LogicGameObjViewComp to have finished loading and a CMaterialComp on the same logic
 * object.
 */
using Cool;
using Cool.Share;
using UnityEngine;
using Cool.Unity;

namespace Cool
{
    public class CObjOcclusionComp : LogicGameObjComp
    {
        private LogicGameObj m_Obj;
        private CMaterialComp m_MaterialComp;
        private LogicGameObjViewComp m_ViewComp;
        private bool m_bInView = false;
        private bool m_bIsOcclusion;
        /// <summary>
        /// Raycasts in this component only hit colliders on the BlockEnv layer.
        /// </summary>
        private int m_mask = LayerMask.GetMask("BlockEnv");

        public CObjOcclusionComp()
        {
        }

        public bool bIsOcclusion { get { return m_bIsOcclusion; } set { m_bIsOcclusion = value; } }

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.CObjOcclusion;
        }

        public override void Init()
        {
            base.Init();
            m_Obj = LogicGO;
        }

        public override void AfterInit()
        {
            base.AfterInit();
            m_MaterialComp = GetComp<CMaterialComp>();
            m_ViewComp = GetComp<LogicGameObjViewComp>();
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            Process();
        }

        public void Process()
        {
            if (!m_ViewComp.bIsLoadFinished)
            {
                return;
            }
            // Previous visibility, compared below to catch the moment the object leaves view.
            bool bLastInView = m_bInView;

            m_bInView = Cool.Unity.Util.IsInView(Helper.MainCamera, LogicGO.Position.ToUVector3());

            if (m_bInView)
            {
                Fighter localFighter = Helper.LocalFighter;

                Vector3 dir = (m_Obj.Position - localFighter.Position).ToUVector3();
                RaycastHit hit;

                // The ray starts one unit above the local fighter and is limited to the
                // fighter-to-object distance, so only colliders between them count; hitting the
                // object itself keeps it in view.
                if (Physics.Raycast(new Ray(localFighter.Position.ToUVector3() + Vector3.up, dir), out hit, dir.magnitude, m_mask))
                {
                    if (hit.transform != m_ViewComp.gameObject.transform)
                    {
                        m_bInView = false;
                    }
                }
            }

            // Leaving view reverts the materials once. While in view, checkOcclusion runs on every
            // Breath, whether or not visibility just changed.
            if (m_bInView != bLastInView)
            {
                if (m_bInView != true)
                {
                    OutOcclusionNotInView();
                }
                else
                {
                    checkOcclusion();
                }
            }
            else
            {
                //在视野中切换
                if (m_bInView)
                {
                    checkOcclusion();
                }
            }
        }

        void checkOcclusion()
        {
            Camera cam = Helper.MainCamera;
            // The ray goes from the camera to the object's position and is capped at that
            // distance; the first BlockEnv hit decides the material.
            Vector3 dir = (m_Obj.Position.ToUVector3() - cam.transform.position);
            RaycastHit hit;
            if (Physics.Raycast(new Ray(cam.transform.position, dir), out hit, dir.magnitude, m_mask))
            {
                if (hit.transform == m_ViewComp.gameObject.transform)
                {
                    OutOcclusionInView();

                }
                else
                {
                    InOcclusion();
                }
            }
            else
            {
                OutOcclusionInView();
            }
        }

        void InOcclusion()
        {
            m_bIsOcclusion = true;

            m_MaterialComp.SetNewMaterialByID(0);
        }

        void OutOcclusionNotInView()
        {
            m_bIsOcclusion = false;

            m_MaterialComp.RevertMaterials();
        }

        void OutOcclusionInView()
        {
            m_bIsOcclusion = false;

            m_MaterialComp.SetNewMaterialByID(1);
        }
    }
}
