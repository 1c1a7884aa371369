/*
 * Owns the pooled SmokeEffect UI object on the battle canvas and forwards an on/off flag to it,
 * holding it off while the local fighter is dead. Init finds the canvas root; Load fetches the
 * object from the pool on first use, activates it and attaches it; OnFightSceneShutdown stops and
 * hides it.
 */
using UnityEngine;

namespace Cool
{
    public class SmokeScreenEffect : CompBase
    {
        private GameObject m_SmokeEffect;
        private bool m_bIsOn;
        private Transform m_Root;

        public SmokeScreenEffect()
        {
        
        }

        public bool isOn
        {
            get 
            { 
                return m_bIsOn; 
            }
            set
            {
                m_bIsOn = value;
                // The stored flag keeps the requested value, but the effect runs only while the
                // local fighter is alive.
                m_SmokeEffect.GetComponent<SmokeEffect>().isOn = isOn && !Helper.LocalFighter.dead;
            }
        }

        public override void Init()
        {
            m_Root = GameObject.Find("Main/UI2DRoot_Battle/Canvas_SmokeScreenEffect").transform;
        }

        public void OnFightSceneShutdown()
        {
            if (m_SmokeEffect != null)
            {
                m_SmokeEffect.GetComponent<SmokeEffect>().isOn = false;
                m_SmokeEffect.SetActive(false);
            }
        }

        public override void Shutdown()
        {
        }

        public void Load()
        {
            if (m_SmokeEffect == null)
            {
                m_SmokeEffect = PoolManager.Instance().GetResObj("BattleUI", "SmokeEffect", PoolManager.eRES_TYPE.RES_UI) as GameObject;
            }

            m_SmokeEffect.SetActive(true);
            m_SmokeEffect.transform.SetParent(m_Root, false);
            // Re-applies the last stored flag to the newly loaded or reused object.
            m_SmokeEffect.GetComponent<SmokeEffect>().isOn = isOn;
        }

        public void OnDead()
        {
            isOn = false;
        }
    }
}
