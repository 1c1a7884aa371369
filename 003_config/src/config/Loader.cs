/*
 * Splits a table file into newline-terminated rows and makes one T per row. Each row's uid is read
 * and the row is registered, together with its DataLine, in TableConfigs for finishLoad. init must
 * run first, and registerType<T> must come before load<T>, or registerConf fails on a missing key.
 */
using System.Collections.Generic;

namespace config
{
	public class Loader 
	{
        public static List<EngineData> sDataCaches = null;
        public static EngineInterface sEngine = null;

        public static void init(EngineInterface pEngine)
        {
            sEngine = pEngine;
            Loader.sDataCaches = new List<EngineData>();
        }

        public static void load<T>(byte[] bytes) where T : IdConf, new()
        {
            EngineData pData = OpenFile(bytes);
            byte[] data = pData.GetData();
            int offset = 0;
            int length = pData.Size();
            while (offset < length)
            {
                DataLine dl = new DataLine(data, offset);
                T val = new T();
                val.init(dl);
                TableConfigs.registerConf(typeof(T).FullName, val, dl);

                while (data[offset++] != 10);
            }
            // Keeps the opened file data alongside the DataLines registered above, which
            // finishLoad reads later.
            Loader.sDataCaches.Add(pData);
        }

        public static EngineData OpenFile(byte[] bytes)
        {
            return sEngine.OpenFile(bytes);
        }
	}
}
