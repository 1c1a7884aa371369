/*
 * Base for load operations that can be yielded from a Unity coroutine: MoveNext returns true until
 * IsDone, Current is always null, and Reset does nothing.
 */
using System.Collections;

namespace Cool
{

    // AssetBundle 加载的基操做类
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current
        {
            get
            {
                return null;
            }
        }

        public abstract bool Update();

        public abstract bool IsDone();

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }
    }
}
