/*
 * Keeps a two-way map between protocol IDs and message types, plus static reflection helpers that
 * build those maps and the handler table. GetAllProtoTypes pairs every ProtoID value with the type
 * of the same name, and its result fits AddRange's parameter; GetAllProtocolHandlers fills a
 * caller's dictionary with delegates made from methods tagged with ProtocolHandlerAttribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cool
{
    /// <summary>
    /// 协议配置管理器
    /// 
    /// 功能：
    ///   1. 保存协议ID和协议二进制序列化类的关系
    ///   2. 保存协议ID和协议处理方法的关系
    /// </summary>
    public class ProtocolSettings : IProtocolSettings
    {
        // 线程安全在Add前面锁
        Dictionary<int, Type> m_IDToProto = new Dictionary<int, Type>();
        /// <summary>
        /// Inverse of m_IDToProto; Add writes both so lookups work in either direction.
        /// </summary>
        Dictionary<Type, int> m_ProtoToID = new Dictionary<Type, int>();

        public ProtocolSettings() { }

        public void Add(int nProtocolID, Type protocolType)
        {
            // Dictionary.Add throws ArgumentException on a repeated ID or type, so each can be
            // registered only once.
            m_IDToProto.Add(nProtocolID, protocolType);
            m_ProtoToID.Add(protocolType, nProtocolID);
        }

        /// <summary>
        /// A duplicate stops the loop with an exception; pairs added before it stay registered.
        /// </summary>
        public void AddRange(Dictionary<int, Type> protoTypes)
        {
            foreach (var kv in protoTypes)
            {
                this.Add(kv.Key, kv.Value);
            }
        }

        public int GetProtocolID(Type protocolType)
        {
            int nProtocolID;
            // An unregistered type yields -1.
            if (!m_ProtoToID.TryGetValue(protocolType, out nProtocolID))
                nProtocolID = -1;

            return nProtocolID;
        }

        public Type GetProtocolType(int nProtocolID)
        {
            Type protoType;

            // An unknown ID leaves protoType null, which is returned.
            m_IDToProto.TryGetValue(nProtocolID, out protoType);

            return protoType;
        }

        // 寻找协议处理器
        public static void GetAllProtocolHandlers<TProtocolHandler>(string assemblyName, string szHandlerNameSpace, Dictionary<int, TProtocolHandler> handlers)
        {
            List<Type> allclasses = TypeHelp.GetClassInNameSpace(assemblyName, szHandlerNameSpace);

            foreach (Type t in allclasses)
            {
                // Only methods declared static, public or not, are listed; inherited statics would
                // need FlattenHierarchy.
                MethodInfo[] methods = t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                foreach (MethodInfo a in methods)
                {
                    // 查询协议函数的属性
                    object[] attrs = a.GetCustomAttributes(typeof(ProtocolHandlerAttribute), false);
                    if (attrs.Length > 0)
                    {
                        ProtocolHandlerAttribute attr = attrs[0] as ProtocolHandlerAttribute;

                        if (!a.IsStatic)
                        {
                            Global.Log.Assert(false, "Protocol Handler must be static: " + a.Name);
                            continue;
                        }

                        // 生成delegate
                        TProtocolHandler handler = (TProtocolHandler)(Object)Delegate.CreateDelegate(typeof(TProtocolHandler), a, false);

                        if (handler == null)
                        {
                            Global.Log.Assert(false, "Protocol Handler must be like this: void ProtocolHandler(TSession session, object _msg), error handler: " + a.Name);
                            continue;
                        }

                        // The first method found for an ID wins; later ones are logged and
                        // skipped.
                        if (handlers.ContainsKey((int)attr.ID))
                        {
                            Global.Log.Error("同一个协议ID被关联了多个处理函数, {0}", attr.ID);
                            continue;
                        }

                        handlers.Add((int)attr.ID, handler);
                    }
                }
            }
        }

        /// <summary>
        /// 获取所有协议类型
        /// </summary>
        public static Dictionary<int, Type> GetAllProtoTypes(string szProtoTypeAssemblyName, string szProtoTypeNameSpace)
        {
            var asm = System.Reflection.Assembly.Load(szProtoTypeAssemblyName);

            Dictionary<int, Type> ret = new Dictionary<int, Type>();

            Type protoIDType = typeof(Share.Define.ProtoID);

            foreach (var o in Enum.GetValues(protoIDType))
            {
                int nProtocolID = (int)o;

                string szProtocolName = Enum.GetName(protoIDType, o);

                // The class name has to equal the enum member name: C2F_PING (11) is looked up as
                // szProtoTypeNameSpace + ".C2F_PING". A missing type leaves its ID out, so
                // GetProtocolType returns null for it.
                Type protoType = asm.GetType(szProtoTypeNameSpace + "." + szProtocolName);
                if (protoType == null)
                {
                    Global.Log.Assert(protoType != null, "can not find protocol type {0}, protocol type must same to protocol id name", szProtocolName);
                    continue;
                }

                ret.Add(nProtocolID, protoType);
            }

            return ret;
        }
    }
}
