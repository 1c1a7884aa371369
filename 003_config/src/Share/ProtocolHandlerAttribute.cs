/*
 * Tags one method with a ProtoID; ProtocolSettings.GetAllProtocolHandlers finds tagged static
 * methods and stores each as a delegate keyed by (int)ID.
 */
using System;

namespace Cool
{
    /// <summary>
    /// 协议处理函数属性,用于初始化时自动关联协议处理函数
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ProtocolHandlerAttribute : Attribute
    {
        private Share.Define.ProtoID m_id;
        public ProtocolHandlerAttribute(Share.Define.ProtoID id)
        {
            m_id = id;
        }

        public Share.Define.ProtoID ID
        {
            get { return m_id; }
        }
    }
}
