/*
 * Extends the shared life component with a DeadEvent, which OnDead raises with this component's
 * logic object and the source info of the death.
 */
using Cool;
using System;
using Cool.Share;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    public class CLifeComp : LifeComp
    {
        public event System.Action<LogicGameObj, Cool.Share.Protocol.ProtoSourceInfo> DeadEvent;

        public CLifeComp()
        {
        }

        public virtual void OnDead(ProtoSourceInfo sourceInfo)
        {
            if (DeadEvent != null)
            {
                DeadEvent(LogicGO, sourceInfo);
            }
        }
    }
}
