/*
 * Keeps the buff list of one game object and runs its lifecycle. Removal happens in two steps.
 * RemoveBuff, RemoveFirstByBuffConfigID and AddBuff's stacking rule only flag a buff through
 * DeInit or Remove, and lookups and counts then ignore it. Breath later deletes flagged buffs from
 * the list and calls OnBuffRemove for each. ClearAllBuff, reached from Shutdown, skips that delay
 * and tears down every entry at once. OnBuffCreate and OnBuffRemove are empty hooks for
 * subclasses.
 */
using Cool;
using config.buff;
using System.Collections.Generic;

namespace Cool
{
    public class BuffComponent : LogicGameObjComp
    {
        /// <summary>
        /// Incremented once per AddBuff call that gets past the null check; neither Init nor
        /// ClearAllBuff resets it.
        /// </summary>
        protected int mBuffObjID;
        protected List<BuffBase> mBuffList = new List<BuffBase>();

        public override Cool.Share.COMPONENT_TYPE CompType()
        {
            return Cool.Share.COMPONENT_TYPE.COM_BUFF;
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Shutdown()
        {
            base.Shutdown();

            ClearAllBuff();
        }

        protected T AddBuff<T>(BuffConfig buffConfig) where T : BuffBase, new()
        {
            if (buffConfig == null)
            {
                return null;
            }

            int buffID = buffConfig.getIntUid();
            // The first live buff with the same config id is flagged when the config asks for
            // similar buffs to be cleaned, or when the live count has reached buffMaxNum. E.g.
            // with buffMaxNum 2 and two live copies, 2 >= 2 flags the first one in the list, and
            // with buffMaxNum 0 any existing copy is flagged.
            if ((buffConfig.buffCleanCondition != null && buffConfig.buffCleanCondition.bSimilarClean)
                || (GetBuffNumByConfig(buffID) >= buffConfig.buffMaxNum))
            {
                BuffBase buff = GetBuffByConfig<BuffBase>(buffID);
                if (buff != null)
                {
                    buff.Remove = true;
                }
            }

            mBuffObjID++;

            // The new T is returned without Init and without being put into mBuffList.
            return new T();
        }

        public T GetBuffByConfig<T>(int buffConfigID) where T : BuffBase
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];
                if (buff.Remove)
                {
                    continue;
                }

                if (buff.BuffConfigID == buffConfigID)
                {
                    // as T gives null when the first live match is of another buff class, even if
                    // a later match would fit.
                    return buff as T;
                }
            }

            return null;
        }

        public int GetBuffNumByConfig(int buffConfigID)
        {
            int num = 0;
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];
                if (buff.Remove)
                {
                    continue;
                }

                if (buff.BuffConfigID == buffConfigID)
                {
                    num++;
                }
            }
            return num;
        }

        public T GetBuffByObjID<T>(int buffObjID) where T : BuffBase
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];
                if (buff.Remove)
                {
                    continue;
                }

                if (buff.BuffObjID == buffObjID)
                {
                    return buff as T;
                }
            }

            return null;
        }

        public void ClearAllBuff()
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buffBase = mBuffList[i];
                buffBase.DeInit();
                OnBuffRemove(buffBase);
                buffBase = null;
            }

            mBuffList.Clear();
        }

        public void RemoveBuff(int buffObjID)
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];
                if (buff.Remove)
                {
                    continue;
                }

                if (buff.BuffObjID == buffObjID)
                {
                    // This only flags the buff; it stays in mBuffList until the next Breath.
                    buff.DeInit();
                    break;
                }
            }
        }

        public void RemoveFirstByBuffConfigID(int buffConfigID)
        {
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];
                if (buff.Remove)
                {
                    continue;
                }

                if (buff.BuffConfigID == buffConfigID)
                {
                    buff.DeInit();
                    break;
                }
            }
        }

        public override void Breath(int nElapseMS)
        {
            // Flagged buffs are not ticked; their indexes are gathered in ascending order for the
            // purge below.
            List<int> removeBuffList = new List<int>();
            for (int i = 0; i < mBuffList.Count; i++)
            {
                BuffBase buff = mBuffList[i];

                if (!buff.Remove)
                {
                    buff.Breath(nElapseMS);
                }
                else
                {
                    removeBuffList.Add(i);
                }
            }

            // Removing from the highest index down keeps the lower indexes valid; e.g. for [1, 3],
            // taking out 3 first leaves element 1 where it was.
            for (int i = removeBuffList.Count - 1; i >= 0; i --)
            {
                BuffBase buff = mBuffList[removeBuffList[i]];
                buff.DeInit();
                mBuffList.RemoveAt(removeBuffList[i]);
                OnBuffRemove(buff);
            }
            removeBuffList.Clear();
        }

        protected virtual void OnBuffCreate(BuffBase createdBuff)
        {
            return;
        }

        protected virtual void OnBuffRemove(BuffBase removedBuff)
        {
            return;
        }
    }
}
