/*
 * Owns the effects created for a scene, hands out increasing IDs and drives the effects from
 * Breath. Each CreateEffect overload builds an Effect, initialises it with the next ID and adds it
 * to mEffects. Breath updates live effects and removes those flagged Remove, returning their
 * objects to the pool. OnSceneActive reserves pool instances for every particle row and non-BGM
 * audio row with a positive preloadNum, and OnFightSceneShutdown releases them using the same
 * filter.
 */
using System.Collections.Generic;
using UnityEngine;
using config.effect;


namespace Cool
{
    public class EffectComp : CompBase
    {
        public EffectComp()
        {
        }

        /// <summary>
        /// Returns every object to the pool and forgets the effects without reusing IDs, since
        /// mGenID keeps counting.
        /// </summary>
        public override void Shutdown()
        {
            for (int i = 0; i < mEffects.Count; ++i)
            {
                mEffects[i].DeInit();
            }
            mEffects.Clear();
        }

        public Effect CreateEffect(string resName, Vector3 pos, Fighter owner, bool bVisibleSyncWithEntity, float fLastTime = -1f)
        {
            Effect effect = new Effect();
            effect.Init(mGenID, resName, pos, fLastTime, owner, bVisibleSyncWithEntity);
            mEffects.Add(effect);

            ++mGenID;
            return effect;
        }

        public Effect CreateEffect(string resName, Vector3 pos, Vector3 dir, Fighter owner, bool bVisibleSyncWithEntity, float fLastTime = -1f)
        {
            Effect effect = new Effect();
            effect.Init(mGenID, resName, pos, dir, fLastTime, owner, bVisibleSyncWithEntity);
            mEffects.Add(effect);

            ++mGenID;
            return effect;
        }

        public Effect CreateEffect(string resName, bool bUpdateRotation, Transform parent, Fighter owner, bool bVisibleSyncWithEntity, float fLastTime = -1f)
        {
            Effect effect = new Effect();
            effect.Init(mGenID, resName, bUpdateRotation, parent, fLastTime, owner, bVisibleSyncWithEntity);
            mEffects.Add(effect);

            ++mGenID;
            return effect;
        }

        /// <summary>
        /// A null parent returns null before any ID is used.
        /// </summary>
        public Effect CreateEffect(string resName, bool bUpdateRotation, GameObject parent, Fighter owner, bool bVisibleSyncWithEntity, float fLastTime = -1f)
        {
            return parent == null ? null : CreateEffect(resName, bUpdateRotation, parent.transform, owner, bVisibleSyncWithEntity, fLastTime );
        }

        /// <summary>
        /// Removal lags by one call: an effect that sets Remove inside Update is collected on the
        /// next Breath. Indices are removed from the end backwards so earlier ones stay valid; for
        /// example, with indices 1 and 3 collected, removing 3 first leaves index 1 pointing at the
        /// same effect.
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            for (int i = 0; i < mEffects.Count; ++i)
            {
                if (!mEffects[i].Remove)
                {
                    mEffects[i].Update(nElapseMS);
                }
                else
                {
                    mCacheRemove.Add(i);
                }
            }

            for (int i = mCacheRemove.Count - 1; i >= 0; --i)
            {
                mEffects[mCacheRemove[i]].DeInit();
                mEffects.RemoveAt(mCacheRemove[i]);
            }

            mCacheRemove.Clear();
        }

        /// <summary>
        /// Linear search; IDs are unique within this component because mGenID only grows, and null
        /// is returned once the effect has been removed.
        /// </summary>
        public Effect GetEffect(int id)
        {
            for (int i = 0; i < mEffects.Count; ++i)
            {
                if (mEffects[i].id == id)
                {
                    return mEffects[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Resyncs the renderers of effects whose Owner is the object whose visibility changed.
        /// </summary>
        public void OnPlayerVisibleChanged(LogicGameObj o)
        {
            for (int i = 0; i < mEffects.Count; ++i)
            {
                Effect e = mEffects[i];
                if (e.Owner != null && e.Owner == o)
                {
                    e.SyncVisibleWithOwner();
                }
            }
        }

        /// <summary>
        /// Reservations are keyed by effectName for particle rows and by clipPath for audio rows,
        /// the same name AudioManager fetches sounds with; BGM rows are skipped.
        /// </summary>
        public void OnSceneActive()
        {
            Dictionary<int, config.IdConf> effectConfig = config.TableConfigs.getTableConf<ParticleConfig>();
            foreach (var row in effectConfig)
            {
                var playeffectconfig = row.Value as ParticleConfig;
                if (playeffectconfig == null || playeffectconfig.preloadNum <= 0)
                {
                    continue;
                }
                PoolManager.Instance().Reserve("Effect", playeffectconfig.effectName, PoolManager.eRES_TYPE.RES_EFFECT, playeffectconfig.preloadNum);
            }

            Dictionary<int, config.IdConf> audioConfig = config.TableConfigs.getTableConf<AudioConfig>();
            foreach (var row in audioConfig)
            {
                var playaudioconfig = row.Value as AudioConfig;
                if (playaudioconfig == null || playaudioconfig.preloadNum <= 0 || playaudioconfig.isBGM)
                {
                    continue;
                }
                PoolManager.Instance().Reserve("Audio", playaudioconfig.clipPath, PoolManager.eRES_TYPE.RES_AUDIO, playaudioconfig.preloadNum);
            }
        }

        /// <summary>
        /// Releases reservations with the same filters as OnSceneActive, so each reserved name is
        /// cleaned once.
        /// </summary>
        public void OnFightSceneShutdown()
        {
            Dictionary<int, config.IdConf> effectConfig = config.TableConfigs.getTableConf<ParticleConfig>();
            foreach (var row in effectConfig)
            {
                var playeffectconfig = row.Value as ParticleConfig;
                if (playeffectconfig == null || playeffectconfig.preloadNum <= 0)
                {
                    continue;
                }
                PoolManager.Instance().CleanReserve("Effect", playeffectconfig.effectName, PoolManager.eRES_TYPE.RES_EFFECT);
            }

            Dictionary<int, config.IdConf> audioConfig = config.TableConfigs.getTableConf<AudioConfig>();
            foreach (var row in audioConfig)
            {
                var playaudioconfig = row.Value as AudioConfig;
                if (playaudioconfig == null || playaudioconfig.preloadNum <= 0 || playaudioconfig.isBGM)
                {
                    continue;
                }
                PoolManager.Instance().CleanReserve("Audio", playaudioconfig.clipPath, PoolManager.eRES_TYPE.RES_AUDIO);
            }
        }
        List<Effect> mEffects = new List<Effect>();
        List<int> mCacheRemove = new List<int>();
        /// <summary>
        /// Next ID to hand out, starting at 0.
        /// </summary>
        int mGenID = 0;
    }
} // namespace Cool
