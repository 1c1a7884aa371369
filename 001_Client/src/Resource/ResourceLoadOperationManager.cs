/*
 * Keeps the list of running load operations and advances them. LoadLevelAsync uses the editor
 * level operation in resource mode, where it also registers a one-step progress entry, and the
 * asset-bundle level operation otherwise. LoadInitResource starts the global preload only in
 * asset-bundle mode. Breath must be called repeatedly: it updates each operation and drops the
 * ones whose Update returns false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using config.common;

namespace Cool
{
    public class LoadLevelProgress : ILoadingProgress
    {
        public AssetBundleLoadOperation Operation;

        public int CurrWeight
        {
            // Counts as a single step: 0 until the operation is done, then 1, so this entry only
            // moves the loading bar at completion.
            get { return Operation.IsDone() ? 1 : 0; }
        }

        public string Name { get; set; }
        public int TotalWeight
        {
            get { return 1; }
        }
    }
    public class ResourceLoadOperationManager
    {
        private List<AssetBundleLoadOperation> m_InProgressOperations =
            new List<AssetBundleLoadOperation>();

        public void LoadLevelAsync(ResConfig levelConfig, bool bIsAdditive)
        {
            AssetBundleLoadOperation op = null;
            if (Main.Inst.LoadType == LOADTYPE.LT_RESOURCE)
            {
                LoadLevelProgress progress = new LoadLevelProgress();
                op = new AssetBundleLoadLevelOperationEditor(levelConfig.name, bIsAdditive);
                m_InProgressOperations.Add(op);

                progress.Operation = op;
                Helper.LoadingSystem.AddLoadingProgress(progress);
                Global.Log.Debug("load level from resource");
            }
            else
            {
                op = new AssetBundleLoadLevelOperation(levelConfig.name, bIsAdditive);
                m_InProgressOperations.Add(op);
                Global.Log.Debug("load level from assetbundle");
            }
        }

        public void LoadInitResource()
        {
            if (Main.Inst.LoadType == LOADTYPE.LT_ASSETBUNDLE)
            {
                ResourceManager.Instance.LoadPreLoadConfig();
                AssetBundleLoadOperation op = new AssetBundleGlobalLoadOperation();
                m_InProgressOperations.Add(op);
                Global.Log.Debug("load Init from assetbundle");
            }
        }

        public void Breath()
        {
            int i = 0;
            // The index only advances when the operation stays, because RemoveAt shifts the next
            // item into slot i.
            while (i < m_InProgressOperations.Count)
            {
                AssetBundleLoadOperation op = m_InProgressOperations[i];
                if (op.Update())
                {
                    i++;
                }
                else
                {
                    m_InProgressOperations.RemoveAt(i);
                }
            }
        }
    }
}
