/*
 * Swaps in material set 2 from the owner's CMaterialComp while the state is enabled. It reverts on
 * disable, and on End only if the state was still enabled.
 */
namespace Cool
{
    public class CFighterOccState : CObjState
    {
        CMaterialComp       m_ChangeMaterials;

        public CFighterOccState()
        {
        }

        public override void Start()
        {
            m_ChangeMaterials = Owner.GetComp<CMaterialComp>();
        }

        public override void End()
        {
            if (IsEnabled)
            {
                m_ChangeMaterials.RevertMaterials();
            }
        }

        public override void OnEnable()
        {
            m_ChangeMaterials.SetNewMaterialByID(2);
        }

        public override void OnDisable()
        {
            m_ChangeMaterials.RevertMaterials();
        }
    }
}
