/*
 * Creates the fighters and holds them by PlayerUID, ticks each one in Breath, and drops them all
 * on shutdown. CreatePlayer follows a fixed order: construct, set World, register the local
 * fighter with Main.Inst.Player, Init, AfterInit, load from the message, AfterLoad, and only then
 * add to the dictionary. Any exception on the way is logged and null is returned.
 */
using System;
using System.Collections.Generic;
using Cool.Share;
using Cool.Share.Protocol;
using Cool.Share.Define;
using UnityEngine;

namespace Cool
{
    public class FighterMgr : CompBase
    {

        Dictionary<ulong, Fighter> m_Fighters = new Dictionary<ulong, Fighter>();


        /// <summary>
        /// InitParam must be F2C_InitFighterData for the local fighter and F2C_FighterAppear
        /// otherwise. The wrong type throws InvalidCastException, which the catch turns into null.
        /// </summary>
        public Fighter CreatePlayer(object InitParam, bool bLocalFighter = false)
        {
            try
            {
                Fighter p = null;
                p = new Fighter(bLocalFighter);
                p.World = World;

                if (bLocalFighter)
                {
                    // This is set before Init and OnLoad run.
                    Main.Inst.Player.Fighter = p;
                    Main.Inst.Player.CurrViewFighter = p;
                }

                p.Init();
                p.AfterInit();
                if (bLocalFighter)
                {
                    p.OnLoad((F2C_InitFighterData)InitParam);

                    //实例化本地玩家后显示枪具图标
                    UIWeapon UIWeaponIns = Main.Inst.BattleUI.GetUI<UIWeapon>();
                    if (UIWeaponIns != null)
                    {
                        UIWeaponIns.Show();
                    }
                }
                else
                    p.OnLoadForAppear((F2C_FighterAppear)InitParam);

                p.AfterLoad();
                // PlayerUID is only known after loading, so registration comes last.
                // Dictionary.Add throws on a duplicate UID, and the catch then returns null
                // without storing the fighter.
                m_Fighters.Add(p.PlayerUID, p);
                return p;
            }
            catch (Exception e)
            {
                Global.Log.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown UID.
        /// </summary>
        public Fighter Find(ulong uPlayerUID)
        {
            Fighter val;
            m_Fighters.TryGetValue(uPlayerUID, out val);
            return val;
        }

        public override void Breath(int nElapse)
        {
            base.Breath(nElapse);
            // Adding or removing fighters from inside a fighter's Breath would modify the
            // dictionary during this foreach and throw InvalidOperationException.
            foreach (var v in m_Fighters)
            {
                v.Value.Breath(nElapse);
            }
        }

        /// <summary>
        /// Clears the local fighter reference and forgets every fighter without calling anything on
        /// them. Shutdown below does the same after the base shutdown.
        /// </summary>
        public void OnFightSceneShutdown()
        {
            Main.Inst.Player.Fighter = null;
            m_Fighters.Clear();
        }
        public override void Shutdown()
        {
            base.Shutdown();
            Main.Inst.Player.Fighter = null;
            m_Fighters.Clear();
        }


        public void RemoveFighter(ulong uid)
        {
            m_Fighters.Remove(uid);
        }
    }
}
