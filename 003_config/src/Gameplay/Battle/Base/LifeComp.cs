/*
 * A component that only reports COM_LIFE as its type.
 */
namespace Cool
{
    public class LifeComp : LogicGameObjComp
    {
        public override Cool.Share.COMPONENT_TYPE CompType()
        {
            return Cool.Share.COMPONENT_TYPE.COM_LIFE;
        }
    }
}
