using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Cool
{

    /// <summary>
    /// Some utilities.
    /// </summary>
    public class Util
    {

        /// <summary>
        /// Determine if a double is 0.
        /// </summary>
        /// <param name="v">a double</param>
        /// <returns>Return true if |v| smaller than 1e-6, else return false.</returns>
        public static bool DoubleIsZero(double v)
        {
            // The tolerance is inclusive, so exactly 1e-6 counts as zero.
            return Math.Abs(v) <= 0.000001;
        }

        /// <summary>
        /// Swap two varibles.
        /// </summary>
        /// <typeparam name="T">type of the value</typeparam>
        /// <param name="lhs">left hand variable</param>
        /// <param name="rhs">right hand variable</param>
        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            T tmp = lhs;
            lhs = rhs;
            rhs = tmp;
        }

        public delegate int GetWeight<T>(T obj);

        /// <summary>
        /// Get random index from generic container based on weight. 
        /// </summary>
        /// <typeparam name="T">type of the value</typeparam>
        /// <param name="data">generic container</param>
        /// <param name="getWeight">visit function for generic container, return a value's weight</param>
        /// <returns>return index of the result value in the container, if failed return -1.</returns>
        public static int RandomWeightT<T>(List<T> data, GetWeight<T> getWeight)
        {
            // Each item's chance is its weight over the total, and zero-weight items are never
            // picked. E.g. weights 3, 1, 6 and a draw of 5: 5 >= 3 leaves 2, 2 >= 1 leaves 1, 1 <
            // 6 returns index 2.
            int nTotalWeight = 0;
            foreach (T v in data)
            {
                nTotalWeight += getWeight(v);
            }

            int nRandomPos = Global.Random.RangeInt(0, nTotalWeight);
            for (int i = 0; i < data.Count; ++i)
            {
                // getWeight is called again here, so it must return the same value as in the
                // summing pass.
                if (nRandomPos >= 0 && nRandomPos < getWeight(data[i]))
                {
                    return i;
                }
                nRandomPos -= getWeight(data[i]);
            }
            // Reached when the draw falls past every weight, e.g. when all weights are zero.
            return -1;
        }

        /// <summary>
        /// Get random indexes from generic container based on weight. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">generic container</param>
        /// <param name="getWeight">visit function for generic container, return a value's weight</param>
        /// <param name="num">number of the result set</param>
        /// <param name="bCanDuplicate">if can duplicate, if not the return index don't contain same index</param>
        /// <returns>return a container contains the indexes of the result set's value.</returns>
        public static List<int> RandomWeightT<T>(List<T> data, GetWeight<T> getWeight, int num, bool bCanDuplicate)
        {
            // Pairs each original index with its weight, so removing picked entries below still
            // maps back to positions in data.
            List<WeightInfo> linkList = new List<WeightInfo>();
            List<int> resultList = new List<int>();
            for (int i = 0; i < data.Count; ++i)
            {
                T obj = data[i];
                WeightInfo info = new WeightInfo(i, getWeight(obj));
                linkList.Add(info);
            }

            for (int i = 0; i < num; ++i)
            {
                int nIndex = RandomWeightT(linkList, (v) => v.nWeight);
                // Stops early when nothing more can be picked, so the result can hold fewer than
                // num indexes.
                if (nIndex == -1)
                    break;
                resultList.Add(linkList[nIndex].nIndex);
                // Removing the picked entry is what keeps indexes unique; its nIndex still refers
                // to data, not to linkList.
                if (!bCanDuplicate)
                    linkList.RemoveAt(nIndex);
            }
            return resultList;
        }



        /// <summary>
        /// Solve a quadratic equation.
        /// </summary>
        /// <param name="a">the first parameter</param>
        /// <param name="b">the second parameter</param>
        /// <param name="c">the third parameter</param>
        /// <param name="x1">result 1</param>
        /// <param name="x2">result 2</param>
        /// <returns>If have result return true, else return false</returns>
        public static bool GetResult_TheRootEquationOfTwoDegree(float a, float b, float c, out float x1, out float x2)
        {
            x1 = x2 = 0;

            // Expects a non-zero a, since both roots divide by 2a.
            float Delta = b * b - 4 * a * c;
            if (Delta < 0)
                return false;  // no result

            // Exact float comparison, so a discriminant that is merely tiny takes the two-root
            // path with nearly equal roots.
            if (Delta == 0)        // one result
            {
                x2 = x1 = -b / 2 / a;
                return true;
            }

            // two result
            float SqrtDelta = (float)Math.Sqrt(Delta);
            // x1 takes the + root, so for a > 0 x1 >= x2.
            x1 = (-b + SqrtDelta) / 2 / a;
            x2 = (-b - SqrtDelta) / 2 / a;
            return true;
        }

        /// <summary>
        /// Copy directory.
        /// </summary>
        /// <param name="sourcePath">source directory</param>
        /// <param name="destinationPath">destination directory</param>
        public static void CopyDirectory(string sourcePath, string destinationPath)
        {
            DirectoryInfo info = new DirectoryInfo(sourcePath);
            // Copies subfolders recursively. File.Copy is called without overwrite, so an existing
            // file at the destination throws IOException.
            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }

            FileSystemInfo[] fileSystemInfos = info.GetFileSystemInfos();
            foreach (FileSystemInfo fsi in fileSystemInfos)
            {
                string destName = Path.Combine(destinationPath, fsi.Name);
                if (fsi is FileInfo)            // is a file
                {
                    File.Copy(fsi.FullName, destName);
                }
                else                            // is a dir
                {
                    Directory.CreateDirectory(destName);
                    CopyDirectory(fsi.FullName, destName);
                }
            }
        }

        /// <summary>
        /// Delete a directory.
        /// </summary>
        /// <param name="directoryPath">directory path</param>
        /// <param name="bDeleteRoot">true: delete the root path, false: just clear the root path</param>
        public static void DeleteFolder(string directoryPath, bool bDeleteRoot)
        {
            foreach (string d in Directory.GetFileSystemEntries(directoryPath))
            {
                if (File.Exists(d))
                {
                    FileInfo fi = new FileInfo(d);
                    // Read-only files have the attribute cleared first, since File.Delete throws
                    // UnauthorizedAccessException on them.
                    if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fi.Attributes = FileAttributes.Normal;
                    File.Delete(d);//直接删除其中的文件                        
                }
                else
                {
                    // Subfolders are always removed themselves; bDeleteRoot applies only to the
                    // top-level folder.
                    DeleteFolder(d, true);//递归删除子文件夹
                }
            }
            if (bDeleteRoot)
                Directory.Delete(directoryPath);//删除已空文件夹
        }

        /// <summary>
        /// Write bytes to file.
        /// </summary>
        /// <param name="path">file path</param>
        /// <param name="bytes">bytes array</param>
        public static void WriteBytesToFile(string path, byte[] bytes)
        {
            // FileMode.Create truncates an existing file, so the bytes replace its whole content.
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(bytes);
            bw.Close();
            fs.Close();
        }


        /// <summary>
        /// List files in a directory by a filter.
        /// </summary>
        /// <param name="dir">target directory</param>
        /// <param name="filter">filter function, return true if need, else return false.</param>
        /// <returns>string array that include file path that meet the filter</returns>
        public static List<string> ListFilesByDir(string dir, Func<string, bool> filter = null)
        {
            List<string> allFiles = new List<string>();
            DirectoryInfo rootInfo = new DirectoryInfo(dir);
            return ListFiles(rootInfo, allFiles, filter);
        }

        /// <summary>
        /// List files in a directory by a filter.
        /// </summary>
        /// <param name="info">file path or directory path</param>
        /// <param name="allFiles">string array that include file path that meet the filter</param>
        /// <param name="filter"> filter function, return true if need, else return false.</param>
        /// <returns>return allFiles</returns>
        public static List<string> ListFiles(FileSystemInfo info, List<string> allFiles, Func<string, bool> filter = null)
        {
            // A missing path or a file path adds nothing and returns the list unchanged.
            if (!info.Exists)
                return allFiles;

            DirectoryInfo dir = info as DirectoryInfo;
            if (dir == null)
                return allFiles;

            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i] as FileInfo;
                if (file != null)
                {
                    if (filter != null)
                    {
                        if (filter(file.FullName))
                            allFiles.Add(file.FullName);
                    }
                    else
                    {
                        allFiles.Add(file.FullName);
                    }
                }
                else
                {
                    // Recurses depth-first into the same list, so results hold full paths from
                    // every level.
                    ListFiles(files[i], allFiles, filter);
                }
            }
            return allFiles;
        }

        /// <summary>
        /// Uncompress .zip file and load to string. (utf-8) 
        /// </summary>
        /// <param name="path">.zip file path</param>
        /// <returns>the content of zip file. </returns>
        public static string UncompressZipUTF8(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (ZipInputStream s = new ZipInputStream(fs))
                {
                    // Only the first entry is read. An empty archive or a first entry that is a
                    // directory yields an empty string.
                    int nSize = 2048;
                    byte[] data = new byte[nSize];

                    ZipEntry theEntry = s.GetNextEntry();
                    if (theEntry == null)
                        return string.Empty;
                    if (!theEntry.IsFile)
                        return string.Empty;
                    {
                        using (MemoryStream memStm = new MemoryStream())
                        {
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, not of the
                                // archive.
                                nSize = s.Read(data, 0, data.Length);
                                if (nSize > 0)
                                {
                                    memStm.Write(data, 0, nSize);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            return Encoding.UTF8.GetString(memStm.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uncomporess .zip file and save to local path.
        /// </summary>
        /// <param name="path">.zip file path</param>
        /// <param name="localDir">local directory</param>
        public static void UncompressZip(string path, string localDir)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (ZipInputStream s = new ZipInputStream(fs))
                {
                    int nSize = 2048;
                    byte[] data = new byte[nSize];

                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        if (theEntry.IsFile)
                        {
                            // Every entry path goes through GetEntryPath, so an entry resolving
                            // outside localDir aborts extraction. Files already written stay on
                            // disk.
                            string entryPath = GetEntryPath(localDir, theEntry.Name);
                            Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                            using (FileStream streamWriter = File.Create(entryPath))
                            {
                                while (true)
                                {
                                    nSize = s.Read(data, 0, data.Length);
                                    if (nSize > 0)
                                    {
                                        streamWriter.Write(data, 0, nSize);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Directory.CreateDirectory(GetEntryPath(localDir, theEntry.Name));
                        }
                    }
                }
            }
        }

        private static string GetEntryPath(string localDir, string entryName)
        {
            // The trailing "/" makes baseDir end in a separator, so a sibling such as "out2" does
            // not pass the prefix test for "out". The comparison ignores case.
            string baseDir = Path.GetFullPath(localDir + "/");
            string fullPath = Path.GetFullPath(localDir + "/" + entryName);
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry is outside the target directory: " + entryName);
            return fullPath;
        }

        /// <summary>
        /// Ungzip .gz file and load to string. (utf-8) 
        /// </summary>
        /// <param name="path">.gz file path</param>
        /// <returns>the content of .gz file. </returns>
        public static string UncompressGzipUTF8(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (System.IO.Compression.GZipStream streamZip = new System.IO.Compression.GZipStream(fs, System.IO.Compression.CompressionMode.Decompress))
                {
                    using (MemoryStream memStm = new MemoryStream())
                    {
                        // A 10 MB buffer is allocated on every call regardless of file size.
                        byte[] data = new byte[10 * 1024 * 1024];
                        int nSize = 0;
                        while (true)
                        {
                            nSize = streamZip.Read(data, 0, data.Length);
                            if (nSize > 0)
                            {
                                memStm.Write(data, 0, nSize);
                            }
                            else
                            {
                                break;
                            }
                        }
                        return Encoding.UTF8.GetString(memStm.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Call generic method.
        /// </summary>
        /// <param name="o">object instance</param>
        /// <param name="szMethodName">method name</param>
        /// <param name="aParamTypes">types of the generic method</param>
        /// <param name="args">parameters of the method</param>
        /// <returns></returns>
        public static object CallGenericMethod(object o, string szMethodName, Type[] aParamTypes, params object[] args)
        {
            // Looks the method up by name only: an overloaded name throws AmbiguousMatchException,
            // and a missing one leaves null, which fails on the next line. Static methods are not
            // searched.
            var miGeneric = o.GetType().GetMethod(szMethodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            miGeneric = miGeneric.MakeGenericMethod(aParamTypes);
            return miGeneric.Invoke(o, args);
        }



        public static byte[] ResizeBytes(byte[] buff, int nNewSize)
        {
            // When the size differs, Array.Resize copies into a new array. The caller's array
            // keeps its length, so the returned one must be used. Growing pads with zeros, and a
            // null buff gives a new zeroed array.
            Array.Resize(ref buff, nNewSize);
            return buff;
        }

        public static byte[] GetUInt16Bytes(UInt16 v)
        {
            // Byte order follows BitConverter.IsLittleEndian of the running machine.
            return BitConverter.GetBytes(v);
        }

        public static string DumpBytes(byte[] bytes)
        {
            String str = String.Empty;
            // Every byte gets a leading space, e.g. {1, 255} gives " 01 ff".
            foreach (byte b in bytes)
            {
                str += ' ';
                str += b.ToString("x2");
            }
            return str;
        }

        public static string Format(string fmt, params object[] args)
        {
            try
            {
                // A malformed format is logged and the raw fmt returned, so callers never see
                // FormatException.
                return string.Format(fmt, args);
            }
            catch (Exception e)
            {
                Global.Log.Exception(e);
                return fmt;
            }
        }

        struct WeightInfo
        {
            public WeightInfo(int nIndex, int nWeight)
            {
                this.nIndex = nIndex;
                this.nWeight = nWeight;
            }
            public int nIndex;
            public int nWeight;
        }
    }


    public class Algorithm
    {
        /// <summary>
        /// Each outer pass swaps the smallest remaining item into position i: O(n^2) comparisons,
        /// and equal items can change order.
        /// </summary>
        public static void BubbleSort<T>(IList<T> container, IComparer<T> comp)
        {
            for (int i = 0; i < container.Count; ++i)
            {
                for (int j = i + 1; j < container.Count; ++j)
                {
                    if (comp.Compare(container[i], container[j]) > 0)
                    {
                        // swap
                        T tmp = container[i];
                        container[i] = container[j];
                        container[j] = tmp;
                    }
                }
            }
        }
    }
}
