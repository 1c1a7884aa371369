/*
 * Hides the fighter's view while the state is enabled and shows it again on disable. End also
 * shows it again, but only if the state was still enabled.
 */
namespace Cool
{
    public class CFighterInFogState : CObjState
    {
        LogicGameObjViewComp    m_ViewComp;

        public CFighterInFogState()
        {
        }

        public override void Start()
        {
            m_ViewComp = Owner.GetComp<LogicGameObjViewComp>();
        }

        public override void End()
        {
            if (IsEnabled)
            {
                m_ViewComp.SetViewVisible(true);
            }
        }

        public override void OnEnable()
        {
            m_ViewComp.SetViewVisible(false);
        }

        public override void OnDisable()
        {
            m_ViewComp.SetViewVisible(true);
        }
    }
}
