/*
 * Base for components owned by a GameObj: Master links back to the owner. World, GetComp and the
 * typed getters give null while Master is unset or of another type, whereas FireMsg then throws.
 * Init, AfterInit, Breath and Shutdown are empty virtual hooks for subclasses.
 */
namespace Cool
{
    /// <summary>
    /// 组件基类：挂在GameObj上，由其驱动生命周期
    /// </summary>
    public class CompBase
    {
        public GameObj Master { get; set; }

        public World World { get { return Master == null ? null : Master.World; } }

        public T GetMaster<T>() where T : GameObj
        {
            return Master as T;
        }

        public T GetWorld<T>() where T : World
        {
            return World as T;
        }

        public T GetComp<T>() where T : class
        {
            return Master == null ? null : Master.GetComp<T>();
        }

        public void FireMsg(object sender, string szMessage, params object[] args)
        {
            Master.FireMsg(sender, szMessage, args);
        }

        public virtual void Init()
        {
        }

        public virtual void AfterInit()
        {
        }

        public virtual void Breath(int nElapseMS)
        {
        }

        public virtual void Shutdown()
        {
        }
    }
}
