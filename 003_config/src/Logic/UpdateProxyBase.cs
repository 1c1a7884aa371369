/*
 * UpdateProxyBase is an object that wants a Breath each tick. UpdateProxyMgr is a component that
 * holds such objects by ID and ticks each one from its own Breath. AddUpdateProxy gives a proxy an
 * ID from SimpIDGen, and RemoveUpdateProxy sets it back to 0, so the ID also serves as the
 * registered flag.
 */
using System.Collections.Generic;
using Cool.Share;

namespace Cool
{
    public abstract class UpdateProxyBase
    {
        #region METHOD
        public abstract void Breath(int nElapseMS);
        #endregion

        #region PROPERTY
        public uint ID { get; set; }
        /// <summary>
        /// 0 means not registered; RemoveUpdateProxy resets the ID to 0.
        /// </summary>
        public bool IsInUpdateProxyMgr { get { return ID != 0; } }
        #endregion
    }

    public class UpdateProxyMgr : CompBase
    {
        #region METHOD

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // A proxy must not add or remove proxies from inside its Breath, because changing the
            // dictionary during foreach throws InvalidOperationException.
            foreach (var pair in m_dictUpdateProxy)
            {
                pair.Value.Breath(nElapseMS);
            }
        }


        public void AddUpdateProxy(UpdateProxyBase proxy)
        {
            proxy.ID = m_IDGen.NextFreeID;

            // Dictionary.Add throws if the new ID is already a key.
            m_dictUpdateProxy.Add(proxy.ID, proxy);
        }

        public void RemoveUpdateProxy(uint uUpdateProxyID)
        {
            UpdateProxyBase prox;
            if (m_dictUpdateProxy.TryGetValue(uUpdateProxyID, out prox))
            {
                prox.ID = 0;
                m_dictUpdateProxy.Remove(uUpdateProxyID);
            }
            else
            {
                // An unknown ID is logged and otherwise ignored.
                Global.Log.Error("Can not find update proxy id {0}", uUpdateProxyID);
                return;
            }
        }
        #endregion
        #region MEMBER

        private Dictionary<uint, UpdateProxyBase> m_dictUpdateProxy = new Dictionary<uint, UpdateProxyBase>();
        private SimpIDGen m_IDGen = new SimpIDGen();
        #endregion
    }
}
