/*
 * A static registry of every loaded table row. sTypenameMap holds one uid-to-row dictionary per
 * registered class, sPrefixMap points each uid letter prefix at one of those same dictionaries,
 * and sCacheMap remembers each row's DataLine. registerType must come before Loader.load and init
 * for a class, and finishLoad after both. finishLoad parses the remaining fields of every row once
 * all uids exist, so loads that look up other tables can find them.
 */
using System.Collections.Generic;

namespace config
{
	public class TableConfigs 
	{
        /// <summary>
        /// sTypenameMap < className, < uid, 配置>> , xx.ids
        /// </summary>
        private static Dictionary<string, Dictionary<int, IdConf>> sTypenameMap = new Dictionary<string, Dictionary<int, IdConf>>();
        private static Dictionary<int, Dictionary<int, IdConf>> sPrefixMap = new Dictionary<int, Dictionary<int, IdConf>>();
        private static Dictionary<IdConf, DataLine> sCacheMap = new Dictionary<IdConf, DataLine>();

        public static Dictionary<int, IdConf> getTableConf<T>()
        {
            return getTableConf_internal(typeof(T).FullName);
        }

        private static Dictionary<int, IdConf> getTableConf_internal(string classname)
        {
            return sTypenameMap[classname];
        }

        public static IdConf getConfById(int iUid)
        {
            // A uid keeps its five digits below 100000, so the quotient is the prefix; e.g. 100012
            // gives prefix 1, which is the value getIntPrefix returns for AB.
            int prefix = iUid / 100000;
            if (!sPrefixMap.ContainsKey(prefix))
            {
                return null;
            }
            Dictionary<int, IdConf> pMap = sPrefixMap[prefix];
            if (!pMap.ContainsKey(iUid))
            {
                return null;
            }
            return pMap[iUid];
        }

        public static T getConfById<T>(string uid)
        {
            return (T)(object)getConfById(typeof(T).Name, uid);
        }

        public static T getConfById<T>(int iUid)
        {
            return (T)(object)getConfById(typeof(T).Name, iUid);
        }

        public static void registerType<T>()
        {
            registerType_internal(typeof(T).FullName);
        }

        public static void registerConf(string classname, IdConf val, DataLine dl)
        {
            Dictionary<int, IdConf> pMap = sTypenameMap[classname];
            pMap[Decoder.getIntUid(val.getUid())] = val;
            sCacheMap[val] = dl;
        }

        public static void init(byte[] cPrefixMapFileData)
        {
            EngineData pPrefixMapFileData = Loader.OpenFile(cPrefixMapFileData);
            byte[] data = pPrefixMapFileData.GetData();
            int offset = 0;
            int length = pPrefixMapFileData.Size();
            while (offset < length)
            {
                DataLine cPrefixData = new DataLine(data, offset);

                string prefixString = Decoder.decodeString(cPrefixData);
                string classname = Decoder.decodeString(cPrefixData);

                int prefix = Decoder.getIntPrefix(prefixString);
                if (sPrefixMap.ContainsKey(prefix))
                {
                    // A repeated prefix is overwritten by the later line. The stored value is the
                    // class dictionary itself, so rows registered afterwards are still found.
                    sPrefixMap[prefix] = sTypenameMap[classname];
                }
                else
                {
                    sPrefixMap.Add(prefix, sTypenameMap[classname]);
                }

                while (data[offset++] != 10) ;
            }
        }

        public static void finishLoad()
        {
            foreach (var pair in sTypenameMap)
            {
                foreach (var pair2 in pair.Value)
                {
                    IdConf pConf = pair2.Value;
                    // loadData resumes from the cursor position that init left just after the uid.
                    pConf.loadData(sCacheMap[pConf]);
                }
            }
        }

        private static IdConf getConfById(string classname, string uid)
        {
            // Null or empty text, which decodeString returns for a '-' field, and text with no
            // letter before the five digits both give null.
            if (string.IsNullOrEmpty(uid) || uid.Length <= 5)
            {
                return null;
            }
            IdConf pConf = getConfById(Decoder.getIntUid(uid));
            if (pConf == null)
            {
                return null;
            }

            if (string.Compare(pConf.GetType().Name, classname) == 0)
            {
                return pConf;
            }

            return null;
        }

        private static IdConf getConfById(string classname, int iUid)
        {
            IdConf pConf = getConfById(iUid);
            if (pConf == null)
            {
                return null;
            }

            // The row's short class name must equal T's, so a uid whose prefix belongs to another
            // table gives null.
            if (string.Compare(pConf.GetType().Name, classname) == 0)
            {
                return pConf;
            }

            return null;
        }

        private static void registerType_internal(string classname)
        {
            // Registering a class again replaces its dictionary with an empty one.
            sTypenameMap[classname] = new Dictionary<int, IdConf>();
        }
	}
}
