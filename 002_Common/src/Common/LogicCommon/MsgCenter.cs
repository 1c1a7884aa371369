/*
 * Routes messages with a generic ID type to handler delegates grouped by integer channel, either
 * at once or after a delay. Dispatch with a delay wraps the message in a DelayMsg and hands it to
 * the EventProcessor. When that event runs, OnExecute calls Dispatch again with no delay, and the
 * handlers are reached then. Breath passes the current time on to the processor, so delayed
 * messages depend on it being called.
 */
using System;
using System.Collections.Generic;

namespace Cool
{
    internal class MsgBase<MsgIDType>
    {
        public MsgIDType id;
        public object[] args;


        public MsgBase(MsgIDType _id)
        {
            id = _id;
        }

        public MsgBase(MsgIDType _id, object[] _args)
        {
            id = _id;
            args = _args;
        }
    }


    internal class DelayMsg<MsgIDType> : IntervalEvent
    {
        private object m_Sender;
        private int m_nChannel;
        private MsgBase<MsgIDType> m_Msg;

        private MsgCenter<MsgIDType> m_MsgCenter;

        public DelayMsg(double dDelaySec, MsgCenter<MsgIDType> msgCenter, object sender, int nChannel, MsgBase<MsgIDType> msg)
            : base(dDelaySec)
        {
            m_MsgCenter = msgCenter;

            m_Sender = sender;
            m_nChannel = nChannel;
            m_Msg = msg;
        }

        public override void OnExecute()
        {
            m_MsgCenter.Dispatch(m_Sender, m_nChannel, m_Msg);
        }
    }

    internal class MsgCenter<MsgIDType>
    {
        public delegate void MsgHandler(object sender, MsgBase<MsgIDType> msg);
        Dictionary<int, List<MsgHandler>> m_Channels                    = new Dictionary<int, List<MsgHandler>>();

        EventProcessor                    m_EVProcessor                 = new EventProcessor();
        
        /// <summary>
        /// Creates the channel's list on first use. A delegate already in the list is ignored,
        /// compared by delegate equality, so the same handler is not called twice per dispatch.
        /// </summary>
        public void SubChannel(int nChannel, MsgHandler handler)
        {
            List<MsgHandler> listHandler = null;
            m_Channels.TryGetValue(nChannel, out listHandler);
            if (listHandler == null)
            {
                listHandler = new List<MsgHandler>();
                m_Channels.Add(nChannel, listHandler);
            }

            // make sure delegate be inserted only once.
            foreach (var it in listHandler)
            {
                if (it == handler)
                {
                    return;
                }
            }

            listHandler.Add(handler);
        }
        
        public void Dispatch(object sender, int nChannel, MsgBase<MsgIDType> msg,
            DateTime? now = null, double dDelaySec = 0)
        {

            Global.Log.Debug("Dispatch msg " + msg.id + ", channel " + nChannel + ", sender " + sender + ", delaysec " + dDelaySec);
            // With a delay, now must have a value, since casting a null DateTime? throws
            // InvalidOperationException.
            if (dDelaySec > 0)
            {
                DelayMsg<MsgIDType> eventDelayMsg = new DelayMsg<MsgIDType>(dDelaySec, this, sender, nChannel, msg);
                m_EVProcessor.Add(eventDelayMsg, (DateTime)now);
                return;
            }
            
            List<MsgHandler> listHandler = null;
            m_Channels.TryGetValue(nChannel, out listHandler);
            if (listHandler == null)
            {
                Global.Log.Warning("Can not find channel " + nChannel); // will happen.
                return;
            }
            
            // Handlers run in subscription order on the caller's thread. A handler that adds a new
            // handler to this same channel during the loop changes the list and makes the foreach
            // throw.
            foreach (var it in listHandler)
            {
                it.Invoke(sender, msg);
            }
        }

        public void DispatchArgs(object sender, int nChannel, MsgBase<MsgIDType> msg,
            DateTime?  now, double dDelaySec, params object[] args)
        {
            // Overwrites args on the given message object. A pending DelayMsg keeps a reference to
            // that object, so reusing it for a later call changes what the delayed message
            // carries.
            msg.args = args;

            Dispatch(sender, nChannel, msg, now, dDelaySec);
        }

        public void Breath(DateTime now)
        {
            m_EVProcessor.Breath(now);
        }
    }
}
