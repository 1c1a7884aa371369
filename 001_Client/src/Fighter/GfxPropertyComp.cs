/*
 * Holds a fighter's numeric attributes in a table that maps each property type to its value kinds
 * and their floats. Init creates the table with every entry at zero, and SetProperty changes it.
 * Each SetProperty reports the change as a delta to OnValChange subscribers. When current HP
 * drops, it also spawns the hit particles and sound of the source skill or collision and shows a
 * damage number on the HUD. Init must run before any get or set, because a missing key throws. A
 * separate routine starts or stops a looping low-health sound for the local fighter, based on the
 * HP ratio.
 */
using Cool.Share;
using Cool.Share.Define;
using Cool.Share.Protocol;
using System;
using System.Collections.Generic;

namespace Cool
{
    using PropertyType = config.property.PropertyType;
    using PropertyValueType = config.property.PropertyValueType;
    using config;
    using UnityEngine;
    using _Object = UnityEngine.Object;
    using ProtoSourceInfo = Cool.Share.Protocol.ProtoSourceInfo;
    using config.skill;
    using config.effect;
    using config.collision;


    /// <summary>
    /// 属性管理
    /// </summary>
    public class GfxPropertyComp : LogicGameObjComp
    {
        /// <summary>
        /// Subscribers receive the new value minus the old one, not the new value itself.
        /// </summary>
        public delegate void AttrChangeHandler(PropertyType propertyType, PropertyValueType propValueType, float deltaVal);

        private Fighter Owner;

        //low health audio
        GameObject lowHealthAudio;

        /// <summary>
        /// 属性值组合的字典
        /// </summary>
        private Dictionary<PropertyType, Dictionary<PropertyValueType, float>> mPropertyValueDict
            = new Dictionary<PropertyType, Dictionary<PropertyValueType, float>>();

        /// <summary>
        /// Invoked on every SetProperty, even when the value is unchanged and the delta is 0.
        /// </summary>
        public DelegateWrapper<AttrChangeHandler> OnValChange = new DelegateWrapper<AttrChangeHandler>();
        

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.PROPERTY_COMP;
        }

        public override void Init()
        {
            base.Init();

            // Cached owner; hit effects, damage UI and low-health audio all return early when it
            // is null.
            Owner = GetMaster<Fighter>();

            //创建属性字典
            Dictionary<PropertyValueType, float> propDic = new Dictionary<PropertyValueType, float>();
            // Builds one template row of value kinds, all starting at 0. The loop starts at 1, so
            // the value kind numbered 0 gets no entry, and IsDefined skips any gaps in the enum.
            for (int j = 1; j < (int)PropertyValueType.EPVT_NUM; j++)
            {
                if (!Enum.IsDefined(typeof(PropertyValueType), j)) continue;

                propDic.Add((PropertyValueType)j, 0);
            }

            // Property types start at 0. Each defined type gets its own copy of the template, so a
            // write to one property never touches another property's row.
            for (int i = 0; i < (int)PropertyType.EPT_NUM; i++)
            {
                if (!Enum.IsDefined(typeof(PropertyType), i)) continue;

                PropertyType propertyType = (PropertyType)i;
                // The ContainsKey check keeps rows that already exist if Init runs again on the
                // same instance.
                if (!mPropertyValueDict.ContainsKey(propertyType))
                {

                    mPropertyValueDict[propertyType] = new Dictionary<PropertyValueType, float>(propDic);
                }
            }
        }

        public float GetPropertyCurValue(PropertyType propertyType)
        {
            // Returns the raw CurValueBase entry; unlike GetPropertyBaseValue, it applies no
            // percent or fix modifiers.
            return mPropertyValueDict[propertyType][PropertyValueType.CurValueBase];
        }

        public float GetPropertyBaseValue(PropertyType propertyType)
        {
            // Computes Base * (1 + Percent) + Fix. For example, base 100, percent 0.2 and fix 10
            // give 100 * 1.2 + 10 = 130. Percent is a fraction, so 0 leaves the base unchanged.
            return mPropertyValueDict[propertyType][PropertyValueType.BaseValue] * (mPropertyValueDict[propertyType][PropertyValueType.PercentValue] + 1) + mPropertyValueDict[propertyType][PropertyValueType.FixValue];
        }

        public void SetProperty(PropertyType propertyType, PropertyValueType propValueType,
            float value, ProtoSourceInfo psInfo)
        {
            // Both indexers throw KeyNotFoundException for a property or value kind that Init did
            // not create.
            float lastVal = mPropertyValueDict[propertyType][propValueType];
            
            mPropertyValueDict[propertyType][propValueType] = value;

            // Example: CurHp going from 500 to 420 gives a delta of -80. Listeners receive -80,
            // and the decrease triggers the hit effect and a damage number.
            float deltaVal = value - lastVal;
            if (OnValChange.Handlers != null)
            {
                OnValChange.Handlers(propertyType, propValueType, deltaVal);
            }          

            // Only a decrease of CurHp counts as a hit; heals, other properties and unchanged
            // values stop here.
            if (deltaVal < 0 && propertyType == PropertyType.CurHp)
            {
                //on skill injured 
                UpdateSkillHitEffect(psInfo);

                //UI display
                UpdateDamageUI(psInfo, deltaVal);
            }
        }

        /// <summary>
        /// Chooses the effect by source type. A skill uses its hitParticle, plus its hitAudio when
        /// the source fighter is the local one. A monster skill ball uses its collision config's
        /// hitBiologicalEffect and plays no sound. Any other source type, a null source or a
        /// missing config does nothing.
        /// </summary>
        void UpdateSkillHitEffect(ProtoSourceInfo psInfo)
        {
            if (psInfo == null) return;
            if (Owner == null) return;

            switch (psInfo.type)
            {

                case E_ProtoSourceType.Skill:
                    {

                        SkillConfig conf = TableConfigs.getConfById<SkillConfig>(psInfo.configUID);
                        if (conf != null)
                        {
                            ParticleConfig parCfg = conf.hitParticle;

                            if (parCfg != null)
                            {
                                // The particle is attached to the owner's locator named in the
                                // config, so it appears on the fighter that was hit.
                                GameObject go = Owner.ViewComp.GetLocator(parCfg.attachNode);
                                Main.Inst.ClientWorld.EffectComp.CreateEffect(parCfg.effectName, parCfg.bUpdateRotation,
                                    go, Owner, true, -1);
                            }

                            Fighter f = CSourceInfo.GetFighter(psInfo);
                            if (f != null && f.IsSelf)
                            {

                                AudioManager.Instance.Play(conf.hitAudio, Owner.ViewComp.gameObject, true);
                            }
                        }
                    }
                    break;
                case E_ProtoSourceType.MonsterSkillBall:
                    {
                        CollisionConfig conf = TableConfigs.getConfById<CollisionConfig>(psInfo.configUID);
                        if (conf != null)
                        {
                            ParticleConfig parCfg = conf.hitBiologicalEffect;
                            if (parCfg != null)
                            {
                                GameObject go = Owner.ViewComp.GetLocator(parCfg.attachNode);

                                Main.Inst.ClientWorld.EffectComp.CreateEffect(parCfg.effectName,
                                    parCfg.bUpdateRotation, go, Owner, true, -1);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Buff damage is never shown. The number appears only when the local player dealt the
        /// damage or took it. The value is cast with (int), which truncates toward zero, so -12.7
        /// shows as -12. A source that resolves to no fighter passes 0 as its object ID.
        /// </summary>
        void UpdateDamageUI(ProtoSourceInfo psInfo, float value)
        {
            if (psInfo == null) return;
            if (Owner == null) return;

            if (psInfo.type == E_ProtoSourceType.Buff) return;

            Fighter f = CSourceInfo.GetFighter(psInfo);
            if ((f != null && f.IsSelf) || (Owner != null && Owner.IsSelf))
            {
                Owner.HUDComp.OnDamageInfo((int)value, f != null ? f.ObjID : 0, true);
            }
        }

        /// <summary>
        /// Reacts only for the local fighter and only to CurHp or MaxHp changes, reading both as
        /// current values. With cur 150, max 1000 and a threshold of 0.2, the ratio 0.15 starts the
        /// loop; cur 0 or a ratio above the threshold stops it.
        /// </summary>
        void UpdateLowHealthAudio(PropertyType propertyType)
        {
            if (Owner != null && Owner.IsSelf)
            {
                if (propertyType == PropertyType.CurHp ||
                    propertyType == PropertyType.MaxHp)
                {
                    if (AudioManager.Instance != null)
                    {
                        float curVal = GetPropertyCurValue(PropertyType.CurHp);
                        float maxVal = GetPropertyCurValue(PropertyType.MaxHp);
                        if (curVal > 0 && maxVal > 0 &&
                            (curVal / maxVal) <= GlobalGameData.Inst.lowHealthAudioPlayPercent)
                        {
                            // The stored handle stops a second loop from starting while one is
                            // already playing. It is cleared after Stop, so a later drop can start
                            // the loop again.
                            if (lowHealthAudio == null)
                            {
                                lowHealthAudio = AudioManager.Instance.Play("ADO00029", null, true);
                            }
                        }
                        else if (lowHealthAudio != null)
                        {
                            AudioManager.Instance.Stop(lowHealthAudio);
                            lowHealthAudio = null;
                        }
                    }
                }
            }
        }
    }
}
