/*
 * Read-only value naming a pooled asset by bundle, resource name and type. The view component uses
 * it to return its GameObject to PoolManager.
 */
using UnityEngine;
using Cool;

namespace Cool
{
    #region AssetBundleInfo
    public struct AssetbundleInfo
    {
        public readonly string bundleName;
        public readonly string resName;
        public readonly PoolManager.eRES_TYPE resType;

        public AssetbundleInfo(string bundleName, string resName, PoolManager.eRES_TYPE resType)
        {
            this.bundleName = bundleName;
            this.resName = resName;
            this.resType = resType;
        }
    }
    #endregion
}
