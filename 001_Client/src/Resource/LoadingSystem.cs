/*
 * Combines several loading tasks into one progress figure. Each task reports a total weight and a
 * current weight: LoadingProgress reads its current weight from an int callback, and
 * LoadingProgressPercent scales a 0-to-1 float callback by its total. LoadingSystem.Progress
 * divides the sum of current weights by the sum of totals, and IsLoadFinished requires that ratio
 * to be exactly 1.
 */
using Cool;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cool
{
    public class LoadingProgress : ILoadingProgress
    {
        public LoadingProgress() { }

        public System.Func<int> CurrWeightEvent;

        public int CurrWeight
        {
            get
            {
                // Calls the callback on every read, so CurrWeightEvent must be set before the task
                // is polled.
                return CurrWeightEvent();
            }
        }

        public string Name { get; set; }

        public int TotalWeight { get; set; }
    }

    public class LoadingProgressPercent : ILoadingProgress
    {
        public LoadingProgressPercent() { }

        public System.Func<float> CurrWeightEvent;

        public int CurrWeight
        {
            get
            {
                // The cast truncates toward zero: a callback returning 0.999 with TotalWeight 100
                // gives 99.
                return (int)(CurrWeightEvent() * TotalWeight);
            }
        }

        public string Name { get; set; }

        public int TotalWeight { get; set; }
    }

    public class LoadingSystem : CompBase
    {
        List<ILoadingProgress> m_AllLoadingTask = new List<ILoadingProgress>();
        bool m_bIsStartWatch = false;
        int m_nTotalWeight;
        bool m_bIsDirty = false;

        public bool IsLoadFinished
        {
            // This is an exact float comparison, so every task must report a current weight equal
            // to its total.
            get { return Progress == 1; }
        }

        /// <summary>
        /// [0..1]
        /// </summary>
        public float Progress
        {
            get
            {
                // With no tasks, loading counts as complete.
                if (m_AllLoadingTask.Count == 0)
                {
                    return 1;
                }

                // The total is recomputed while the dirty flag set by AddLoadingProgress is on.
                if (m_bIsDirty)
                {
                    m_nTotalWeight = 0;
                    for (int i = 0; i < m_AllLoadingTask.Count; i++)
                    {
                        m_nTotalWeight += m_AllLoadingTask[i].TotalWeight;
                    }
                }

                int currWeight = 0;
                for (int i = 0; i < m_AllLoadingTask.Count; i++)
                {
                    currWeight += m_AllLoadingTask[i].CurrWeight;
                }
                // Tasks with totals 100 and 50 reporting 40 and 50 give 90 / 150 = 0.6.
                return currWeight / (float)m_nTotalWeight;
            }
        }

        public void AddLoadingProgress(ILoadingProgress loadingProgress)
        {
            m_bIsDirty = true;
            m_AllLoadingTask.Add(loadingProgress);
        }

        public void AddLoadingProgress(string name, int nTotalWeight, System.Func<int> currWeightCallback)
        {
            LoadingProgress lt = new LoadingProgress();
            lt.CurrWeightEvent = currWeightCallback;
            lt.TotalWeight = nTotalWeight;
            lt.Name = name;
            AddLoadingProgress(lt);
        }

        /// <summary>
        /// Overload for callbacks that report a fraction from 0 to 1 instead of a weight.
        /// </summary>
        public void AddLoadingProgress(string name, int nTotalWeight, System.Func<float> currWeightPercentCallback)
        {
            LoadingProgressPercent lt = new LoadingProgressPercent();
            lt.CurrWeightEvent = currWeightPercentCallback;
            lt.TotalWeight = nTotalWeight;
            lt.Name = name;
            AddLoadingProgress(lt);
        }

        public void Clear()
        {
            m_AllLoadingTask.Clear();
        }
    }
}
