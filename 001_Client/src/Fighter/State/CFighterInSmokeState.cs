/*
 * While a fighter is in smoke, swaps in material set 3 and hides its "shadow" locator object.
 * Leaving reverts the materials and reactivates the shadow. Show does both halves, and Start,
 * OnEnable, OnDisable and End each call it after the base method.
 */
namespace Cool
{
    public class CFighterInSmokeState : CObjState
    {
        CFighterMaterialComp m_MaterialComp;
        LogicGameObjViewComp m_ViewComp;
        CFighterVisionComponent m_VisionComp;
        Fighter player;
        GameTimer m_DoAttackShowTimer = new GameTimer();
        UnityEngine.GameObject shadow;

        public CFighterInSmokeState()
        {
        }

        public override void Start()
        {
            base.Start();
            player = Owner;
            // The shadow locator may be absent, so Show checks it for null before toggling it.
            shadow = player.ViewComp.GetLocator("shadow");
            m_MaterialComp = Owner.GetComp<CFighterMaterialComp>();
            Show(true);
        }

        public override void OnEnable()
        {
            base.OnEnable();
            Show(true);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            Show(false);
        }

        public override void End()
        {
            base.End();
            Owner.Unsub(this);
            Show(false);
        }

        private void Show(bool bIn)
        {
            if (bIn)
            {
                m_MaterialComp.SetNewMaterialByID(3);
                if (shadow != null)
                {
                    shadow.SetActive(false);
                }
            }
            else
            {
                m_MaterialComp.RevertMaterials();
                if (shadow != null)
                {
                    shadow.SetActive(true);
                }
            }
        }
    }
}
