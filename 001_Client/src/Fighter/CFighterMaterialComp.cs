/*
 * Once the fighter's view has loaded, fills material slots 0 to 3 with two fade shaders, an
 * occlusion shader and a pooled smoke material, and passes the child renderer named shadow to
 * DelOriginMaterial.
 */
using Cool.Share;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    public class CFighterMaterialComp : CMaterialComp
    {
        public CFighterMaterialComp() : base()
        {
        }

        protected override void OnMsg_LoadViewFinished()
        {
            base.OnMsg_LoadViewFinished();

            ChangeMaterials.AddNewMaterials(0, "Custom/StyleFade");
            ChangeMaterials.AddNewMaterials(1, "Custom/StyleFade");
            ChangeMaterials.AddNewMaterials(2, "Custom/OccTransVF");

            //buff           
            Material mat = PoolManager.Instance().GetResObj("Material", "InSmoke", PoolManager.eRES_TYPE.RES_MATERIAL) as Material;
            ChangeMaterials.AddNewMaterials(3, mat);

            Renderer shadow = Cool.Unity.Util.FindChildInGameObject<Renderer>(ViewComp.gameObject, "shadow");
            ChangeMaterials.DelOriginMaterial(shadow);
        }
    }
}
