/*
 * Tracks which Grass and Bush trigger volumes the fighter's collider overlaps and reports the
 * result to the vision component. Each enter on one of those layers records the collider with an
 * EnvInfo and reports it straight away. Each exit removes the collider and reports Default when
 * nothing remains. Otherwise it reports the entry that comes last in the dictionary's enumeration.
 * player must be assigned before any trigger fires.
 */
using UnityEngine;
using static Define;
using System.Collections.Generic;
using System.Linq;
using config;
namespace Cool
{
    /// <summary>
    /// 为每个Fighter Object添加这个脚本
    /// 这个脚本用来检查角色所在环境类型
    /// </summary>
    public class FighterCheckEnv : MonoBehaviour
    {
        /// <summary>
        /// Pairs an environment type with an instance ID, where -1 means the environment has no
        /// specific instance.
        /// </summary>
        public class EnvInfo
        {
            public EnvType InEnvType = EnvType.Default;
            public int nEnvInstanceID = -1;
            public EnvInfo(EnvType EnvType, int nEnvInstanceID = -1)
            {
                InEnvType = EnvType;
                this.nEnvInstanceID = nEnvInstanceID;
            }
        }

        public Fighter player = null;
        /// <summary>
        /// Keyed by collider, so entering the same collider again overwrites its entry instead of
        /// adding a second one.
        /// </summary>
        Dictionary<Collider, EnvInfo> m_CollisionInfos = new Dictionary<Collider, EnvInfo>();

        void OnTriggerEnter(Collider other)
        {
            EnvInfo envInfo;
            if (other.gameObject.layer == LayerMask.NameToLayer("Grass"))
            {
                // GetComponentInParent also checks the collider's own object, so the Grass
                // component may sit on it or on any ancestor.
                envInfo= new EnvInfo(EnvType.Grass, other.gameObject.GetComponentInParent<Grass>().nGrassID);
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("Bush"))
            {
                envInfo = new EnvInfo(EnvType.Bush, -1);
            }
            else
            {
                return;
            }
                player.GetComp<CFighterVisionComponent>().SetPlayerInPlace(envInfo.InEnvType, envInfo.nEnvInstanceID);

            m_CollisionInfos[other] = envInfo;
        }

        void OnTriggerExit(Collider other)
        {
            // Removing a collider that was never recorded does nothing, but the environment is
            // still re-reported afterwards.
            m_CollisionInfos.Remove(other);
            if (m_CollisionInfos.Count == 0)
            {
                player.GetComp<CFighterVisionComponent>().SetPlayerInPlace(EnvType.Default, -1);
            }
            else
            {
                EnvInfo envInfo = m_CollisionInfos.Values.Last();
                player.GetComp<CFighterVisionComponent>().SetPlayerInPlace(envInfo.InEnvType, envInfo.nEnvInstanceID);
            }
        }
    }
}
