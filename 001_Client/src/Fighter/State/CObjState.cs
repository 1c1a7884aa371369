/*
 * Base client state for a fighter: keeps the owning fighter and source info, and does nothing per
 * tick.
 */
namespace Cool
{
    /// <summary>
    /// 角色buff状态，基础类
    /// </summary>
    public class CObjState : ObjStateBase
    {
        public Fighter      Owner;
        public CSourceInfo  SrcInfo;

        public CObjState()
        {
        }

        public override void Breath(int nElapseMS)
        {
        }
    }
}
