/*
 * Drives the on-screen HUD of one fighter: a health bar, floating damage numbers and a queue of
 * text messages shown above its head. Init resolves the owning fighter and the HUD UI, and only
 * for the local player's own fighter creates the HP bar and fills the table of property tips.
 * Breath shows at most one queued message per 500 ms and then refreshes the bar from the fighter's
 * GfxPropertyComp values. AddEquiptInfo turns an item's property changes into tip strings that
 * feed the same queue Breath drains, and UpdateHPBar keeps the bar under the fighter in screen
 * space. Shutdown releases the bar and drops pending messages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class HUDComp : CompBase
    {
        /// <summary>
        /// Resolved in Init; every other method dereferences it, so none of them may run before
        /// Init.
        /// </summary>
        private Fighter mFighter;
        /// <summary>
        /// Only created for the self fighter and null otherwise, which turns UpdateHPBar and the HP
        /// part of Breath into no-ops.
        /// </summary>
        private UIHPBar mHPBar;

        /// <summary>
        /// FIFO of head messages waiting to be shown, filled by AddHeadInfo and AddEquiptInfo and
        /// drained one entry at a time in Breath.
        /// </summary>
        private Queue<string> mHeadInfos = new Queue<string>();
        /// <summary>
        /// Milliseconds since the last head message was shown; starting at 500 lets the first
        /// queued message appear on the first Breath without waiting.
        /// </summary>
        private int headInfoDurTime = 500;
        /// <summary>
        /// Property type to tip config id; only these types produce equipment messages in
        /// AddEquiptInfo, and it stays empty for non-self fighters.
        /// </summary>
        private Dictionary<config.property.PropertyType, string> mPropertyInfoTbl = new Dictionary<config.property.PropertyType, string>();

        /// <summary>
        /// Time.time of the first fly text in the current burst; numbers arriving within 0.2 s of
        /// it are stacked by angle.
        /// </summary>
        private float flyTextDurTime = 0f;
        /// <summary>
        /// Vertical offset for the current burst, growing by 20 with each fly text inside it.
        /// </summary>
        private float angle = 0f;
        UIHUD mHUDUI;

        public HUDComp() 
        {
        }

        /// <summary>
        /// Rate properties are shown as percentages in AddEquiptInfo, so a value of 0.15 displays
        /// as 15.
        /// </summary>
        public bool IsRateProperty(config.property.PropertyType propType)
        {
            if (propType == config.property.PropertyType.RATE || propType == config.property.PropertyType.HP_RATE ||
                propType == config.property.PropertyType.SHIELD_RATE || propType == config.property.PropertyType.IMMUNE_RATE)
                return true;

            return false;
        }

        public override void Init()
        {
            base.Init();
            mFighter = GetMaster<Fighter>();

            // Cached so the UI lookup happens only once per instance.
            if (mHUDUI == null)
            {
                mHUDUI = Main.Inst.BattleUI.GetUI<UIHUD>();
            }

            if (mFighter.IsSelf)
            {
                mHPBar = new UIHPBar();
                mHPBar.Init();
                mHPBar.rectTransform.SetParent(mHUDUI.go.transform, false);

                // Keys must stay distinct because Dictionary.Add throws on a duplicate key.
                mPropertyInfoTbl.Add(config.property.PropertyType.MAX_HP, "TSX00056");
                mPropertyInfoTbl.Add(config.property.PropertyType.MAX_SHIELD, "TSX00057");
                mPropertyInfoTbl.Add(config.property.PropertyType.MAX_ARMOR, "TSX00058");

                mPropertyInfoTbl.Add(config.property.PropertyType.HP_RATE, "TSX00059");
                mPropertyInfoTbl.Add(config.property.PropertyType.IMMUNE_RATE, "TSX00060");

                mPropertyInfoTbl.Add(config.property.PropertyType.RECOVER_TIME, "TSX00061");

                mPropertyInfoTbl.Add(config.property.PropertyType.RATE, "TSX00062");
                mPropertyInfoTbl.Add(config.property.PropertyType.SHIELD_RATE, "TSX00063");

                mPropertyInfoTbl.Add(config.property.PropertyType.BACKPACK_CAPACITY, "TSX00064");

            }
        }

        public override void AfterInit()
        {
            base.AfterInit();
        }

        public void UpdateHPBar()
        {
            // The bar is absent for non-self fighters, or not yet initialised.
            if (mHPBar == null || !mHPBar.Inited)
                return;

            if (mHUDUI.mHUDCanvas == null)
                return;

            // A point two units below the fighter's view position, projected to screen pixels.
            Vector3 p = Helper.MainCamera.WorldToScreenPoint(mFighter.ViewComp.Position+Vector3.down*2);

            // Dividing by the canvas scale factor converts pixels to canvas units, e.g. screen
            // point (800, 400) with scaleFactor 2 gives anchored position (400, 200).
            mHPBar.rectTransform.anchoredPosition = p.AsVector2() /mHUDUI. mHUDCanvas.scaleFactor;
        }

        public override void Shutdown()
        {
            base.Shutdown();

            if (mHPBar != null)
            {
                mHPBar.DeInit();
                mHPBar = null;
            }

            if (mHeadInfos.Count > 0)
            {
                mHeadInfos.Clear();
            }
        }

        public void AddHeadInfo(string info)
        {
            mHeadInfos.Enqueue(info);
        }

        /// <summary>
        /// Only shows numbers that concern the local player: on the self fighter, damage is shown
        /// only below 30% HP while non-damage values always show; on any other fighter, a number
        /// shows only when the local player's fighter caused it. For example, curHp 25 of 100 gives
        /// 0.25 and is shown, while 40 of 100 is hidden.
        /// </summary>
        public void OnDamageInfo(int value, uint srcPlayerId, bool bDamage)
        {
            bool bFromSelf = (srcPlayerId == Main.Inst.Player.Fighter.ObjID);
            bool selfHurted = mFighter.IsSelf;
                    
            bool bShow = false;
            float curHp = mFighter.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.HP);
            float maxHp = mFighter.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.MAX_HP);
            if (selfHurted)
            {
                if (bDamage)
                {
                   // With maxHp 0 the float division gives infinity or NaN, and neither is below
                   // 0.3, so nothing is shown.
                   float perHp= curHp / maxHp;
                    if (perHp < 0.3f)
                    {
                        bShow = true;
                    }
                }
                else
                {
                    bShow = true;
                }
            }
            else if(bFromSelf)
            {
               bShow = true;
            }

            //选择性显示掉血
            if (bShow == false)
                return;

            // A pooled UI object; if the pool cannot supply one, the number is silently skipped.
            var goUI = PoolManager.Instance().GetResObj("BattleUI", "UIDamageInfo", PoolManager.eRES_TYPE.RES_UI) as GameObject;
            if (goUI == null)
                return;
            goUI.transform.SetParent(mHUDUI.go.transform, false);  //转换指定对象为当前挂载对象的子对象，后面参数标识是否维持世界坐标的位置不变
            FlyText flyText = goUI.GetComponent<FlyText>();
            flyText.target = mFighter.ViewComp.gameObject.transform;
            flyText.text.text = string.Format("{0}", value);
            // Only damage recolours the text to red.
            if (bDamage)
            {
                flyText.text.color = new Color(1.0f,0.0f,0.0f);
            }

            // The 0.2 s window is measured from the burst's first hit because flyTextDurTime is
            // set only on reset. Hits at 1.00, 1.10 and 1.15 s lower the offsets by 0, 20 and 40,
            // while a hit at 1.25 s starts a new burst.
            float nowTime = Time.time;
            if (nowTime - flyTextDurTime < 0.2f)
            {
                angle += 20f;
                flyText.YOffset1 -= angle;
                flyText.YOffset2 -= angle;
                length++;
            }
            else
            {
                angle = 0f;
                length = 1f;
                flyTextDurTime = nowTime;
            }
        }

        private float length = 1f;

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            if (mHeadInfos.Count > 0)
            {
                // The timer advances only while messages wait, so a message queued after a quiet
                // period still has to wait out the rest of the 500 ms since the last one.
                headInfoDurTime += nElapseMS;
                if (headInfoDurTime >= 500)
                {
                    string info = mHeadInfos.Dequeue();
                    var goUI = PoolManager.Instance().GetResObj("BattleUI", "UITopInfo", PoolManager.eRES_TYPE.RES_UI) as GameObject;
                    // Returning here drops the dequeued message, leaves the timer unreset and
                    // skips the HP bar refresh for this tick.
                    if (goUI == null)
                        return;
                    TopInfo topInfo = goUI.GetComponent<TopInfo>();
                    topInfo.target = mFighter.ViewComp.gameObject.transform;
                    topInfo.text.text = info;
                    goUI.transform.SetParent(mHUDUI.go.transform, false);
                    headInfoDurTime = 0;
                }
            }

            // The HP part runs only for the self fighter.
            if (mHPBar == null)
                return;

            GfxPropertyComp prop = mFighter.GfxPropertyComp;
            float hp = prop.GetPropertyCurValue(config.property.PropertyType.HP);
            float maxHp = prop.GetPropertyCurValue(config.property.PropertyType.MAX_HP);
            // The bar's armour value is read from MAX_SHIELD.
            float armor = prop.GetPropertyCurValue(config.property.PropertyType.MAX_SHIELD);
            float immune = prop.GetPropertyCurValue(config.property.PropertyType.IMMUNE_RATE);
            // Rounding up makes a fractional remainder such as 0.4 show as 1 rather than 0, in
            // both the bar and the text.
            hp = Mathf.Ceil(hp);
            mHPBar.Set(hp, maxHp);
            mHPBar.SetArmor(armor);
            mHPBar.SetImmune(immune);
            mHPBar.HpInfo.text = string.Format("{0}/{1}", (int)hp, (int)maxHp);
        }

        /// <summary>
        /// For the self fighter only, every item property found in the tip table becomes one head
        /// message. ADD shows "+" on equip and "-" on removal, SUB shows the reverse, and any other
        /// operator keeps "NOP". For example, ADD 0.1 on a ratio type when equipping gives "+" and
        /// 10, and ADD 50 on MAX_HP when unequipping gives "-" and 50.
        /// </summary>
        public void AddEquiptInfo(Item eqItem, bool isEquipt)
        {
            if (mFighter == null || !mFighter.IsSelf || eqItem == null || eqItem.Empty)
                return;

            for (int i = 0; i < eqItem.Config.propInfo.Count; i++)
            {
                config.property.PropertyType propType = eqItem.Config.propInfo[i].propertyPair.propertyType;
                if (mPropertyInfoTbl.ContainsKey(propType))
                {
                    string tipConfigID = mPropertyInfoTbl[propType];
                    config.property.PropertyUpdateValue updateValue = eqItem.Config.propInfo[i].propertyUpdateValue;
                    config.property.PropertyValueType valueType = eqItem.Config.propInfo[i].propertyPair.propertyValueType;

                    config.tip.CommonTip cfg = config.TableConfigs.getConfById<config.tip.CommonTip>(tipConfigID);
                    // A missing tip config skips only this property.
                    if (cfg == null)
                        continue;

                    string sign = "NOP";
                    switch (updateValue.sign)
                    {
                        case config.common.OperatorType.ADD:
                            sign = isEquipt ? "+" : "-";
                            break;
                        case config.common.OperatorType.SUB:
                            sign = isEquipt ? "-" : "+";
                            break;
                    }

                    int value = 0;
                    if (IsRateProperty(propType) || valueType == config.property.PropertyValueType.ABSOLUTE_RATIO || valueType == config.property.PropertyValueType.RATIO || valueType == config.property.PropertyValueType.RATIO_2)
                    {
                         // The int cast truncates toward zero, e.g. 0.155 becomes 15.5 and then
                         // 15.
                         value = (int)(updateValue.propertyValue * 100.0f);
                    }
                    else
                    {
                          value = (int)(updateValue.propertyValue);
                    }

                    string info = Util.Format(cfg.tip, sign, value);
                    mHeadInfos.Enqueue(info);
                }
            }

        }
    }
}
