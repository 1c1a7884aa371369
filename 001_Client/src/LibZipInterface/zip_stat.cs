/*
 * Mirrors a native zip entry stat record for interop; sequential layout with Pack = 1 lays the
 * fields back to back with no padding.
 */
using System;
using System.Runtime.InteropServices;

namespace LibZipInterface
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct zip_stat
    {
        public IntPtr name; //压缩包内文件的名字 
        public int index; //压缩包内文件的编号(第几个文件) 
        public int crc; //CRC校验码 
        public int mtime; //修改时间 
        public int size; //原大小 
        public int comp_size; //压缩后大小 
        public short comp_method; //压缩算法 
        public short encryption_method; //加密算法 
    }
}
