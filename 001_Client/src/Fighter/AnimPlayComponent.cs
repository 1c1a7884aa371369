/*
 * Drives a fighter's model through Unity's legacy Animation component. InitConfig must run first:
 * it attaches the Animation, builds a lookup from weapon state and posture to clip configs, and
 * stamps particle, audio and function events from every AnimationConfig in the table onto the
 * model's clips. Play calls feed mAnims, which keeps one entry per layer sorted by layer; the
 * highest layer becomes mCurPlayAnimParam. Update, ten times a second, moves finished sequences on
 * through PlayNext and picks walk, run or idle clips from the movement direction. Every two
 * seconds it switches culling by distance to the local fighter. OnDestroy strips this fighter's
 * events from the clips and destroys the event payload objects.
 */
using config.effect;
using config.player;
using Cool.Share.Protocol;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cool
{
    public class AnimPlayComponent : MonoBehaviour
    {

        /// <summary>
        /// Stays null until InitConfig succeeds, and valid is false while it is null, so most
        /// public calls do nothing before setup.
        /// </summary>
        private Fighter player;
        /// <summary>
        /// Distance in world units. Past it, Update lets Unity skip animating this fighter while
        /// its renderers are not visible.
        /// </summary>
        private const int MaxAnimPlayDistance = 25;

        // pause every play-animation in animation
        [HideInInspector]
        public bool mbPausePlay = false;
        /// <summary>
        /// PlayAnimParam.Empty means nothing is current. Play(PlayAnimParam) sets this field only
        /// when the new param ends up on the highest layer in mAnims.
        /// </summary>
        private PlayAnimParam mCurPlayAnimParam = PlayAnimParam.Empty;
        private Animation animation;
        /// <summary>
        /// Holds at most one entry per layer, because Play removes any entry on the same layer
        /// before adding. It is kept sorted by ascending layer, so the last element is the topmost
        /// layer that UpdatePlay replays.
        /// </summary>
        private List<PlayAnimParam> mAnims = new List<PlayAnimParam>(3);
        /// <summary>
        /// Continuous two-second timer that rate-limits the distance-based culling check in Update.
        /// </summary>
        private GameTimer CullingCheckTimer = new GameTimer(2f, true);
        /// <summary>
        /// Continuous 0.1 second timer. Sequence advancing and walk updates therefore run about ten
        /// times a second, not every frame.
        /// </summary>
        private GameTimer UpdateTimer = new GameTimer(0.1f, true);

        private Dictionary<string, List<AnimationEventParam>> mAnimEventRecordDict = new Dictionary<string, List<AnimationEventParam>>();
        /// <summary>
        /// Maps each clip name to the event params already stamped onto that clip. A present key
        /// makes _RecordAnimEvent skip the clip, and OnDestroy walks these keys to find the clips
        /// it must clean.
        /// </summary>
        private Dictionary<string, List<AnimationEventParam>> mRawAnimEventRecordDict = new Dictionary<string, List<AnimationEventParam>>();
        /// <summary>
        /// ScriptableObject payloads created for particle and audio events. This component owns
        /// them and destroys them in OnDestroy.
        /// </summary>
        private List<UnityEngine.ScriptableObject> mAnimEventScriptableObjects = new List<ScriptableObject>();
        /// <summary>
        /// Clip names that already received a mixing transform, so AddMixingTransform is applied at
        /// most once per clip.
        /// </summary>
        private List<string> mMixingRecordList = new List<string>();

        /// <summary>
        /// Set once by InitConfig. While it is null the lookup table is unbuilt and
        /// UpdateWalkAnimation returns at once.
        /// </summary>
        private PlayerAnimStateConfig animStateConfig;
        /// <summary>
        /// Three-level lookup: AnimStateType, then weapon state, then posture, ending in a
        /// PlayerAnimInfo. InitConfig gives every outer key the same inner entries, so the getters
        /// below choose the clip by the field they read (idle, walk, roll and so on), not by the
        /// outer key.
        /// </summary>
        private Dictionary<AnimStateType, Dictionary<FighterAnimStateType, Dictionary<PostureState, PlayerAnimInfo>>> animConfigDict = new Dictionary<AnimStateType, Dictionary<FighterAnimStateType, Dictionary<PostureState, PlayerAnimInfo>>>();

        private bool valid { get { return player != null && !player.dead && animation != null; } }
        /// <summary>
        /// Reads the current weapon state and posture. The dictionary indexers throw when either
        /// value is not among the five weapon states and two postures added in InitConfig.
        /// </summary>
        private AnimationConfig idleConfig { get { return animConfigDict[AnimStateType.Idle][player.activeAnimState][player.fighterPostureState].idle; } }
        private AnimationConfig walkConfig { get { return animConfigDict[AnimStateType.Walk][player.activeAnimState][player.fighterPostureState].walk; } }
        private AnimationConfig rollConfig { get { return animConfigDict[AnimStateType.Roll][player.activeAnimState][player.fighterPostureState].roll; } }
        private AnimationConfig pickupConfig { get { return animConfigDict[AnimStateType.Pickup][player.activeAnimState][player.fighterPostureState].pickup; } }
        private AnimationConfig dieConfig { get { return animConfigDict[AnimStateType.Die][player.activeAnimState][player.fighterPostureState].die; } }
        private AnimationConfig reloadConfig { get { return animConfigDict[AnimStateType.Reload][player.activeAnimState][player.fighterPostureState].reload; } }
        private AnimationConfig runConfig { get { return animConfigDict[AnimStateType.Run][player.activeAnimState][player.fighterPostureState].run; } }
        /// <summary>
        /// Chooses run when the current ET_PLAYER_SPEED is above 3 and walk otherwise. For example,
        /// a speed of 4 gives runConfig and exactly 3 gives walkConfig. It returns null when the
        /// component is not valid.
        /// </summary>
        private AnimationConfig moveConfig
        {
            get
            {
                return valid ? player.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.ET_PLAYER_SPEED) > 3f ? runConfig : walkConfig : null;

            }
        }


        /// <summary>
        /// Treats ET_RELOAD_SPEED as a bonus on top of 1. A value of 0.25 gives 1.25, while -1.5
        /// gives -0.5, which is not positive, so 1 is used. It also falls back to 1 when there is
        /// no property component.
        /// </summary>
        private float reloadSpeedPercent
        {
            get
            {
                if (player == null || player.GfxPropertyComp == null) return 1f;
                float result = 1 + player.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.ET_RELOAD_SPEED);
                return result > 0? result:1;
            }
        }



        /// <summary>
        /// Takes the configured base speed for standing, or the crouch value for any other posture.
        /// Any exception, for example a missing Config, is logged and 2.0 is used instead.
        /// </summary>
        private float playerBaseSpeed { get { 
                try
                {
                    return player.fighterPostureState == PostureState.POSTURE_STAND ?
                                                                          player.Config.baseMoveSpeedInfo.stand :
                                                                                  player.Config.baseMoveSpeedInfo.crouch;
                } catch (System.Exception e)
                {

                    Global.Log.Exception(e);
                    return 2.0f;
                }
            } }

        /// <summary>
        /// Ratio of current speed to base speed, used to scale walk and run clips. For example,
        /// current 4.5 over base 3 gives 1.5. A zero or negative ratio falls back to 1.
        /// </summary>
        private float moveSpeedPercent
        {
            get
            {
                if (player == null || player.GfxPropertyComp == null) return 1f;
                var result = player.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.ET_PLAYER_SPEED) / playerBaseSpeed;
                return result > 0 ? result : 1;
            }
        }

        void Start()
        {
        }

        /// <summary>
        /// Clip events live on the AnimationClip rather than on this component. Only events whose
        /// particle or audio payload id equals this fighter's ObjID are dropped; function-name
        /// events and payloads of other ids are kept.
        /// </summary>
        void OnDestroy()
        {
            foreach (var item in mRawAnimEventRecordDict)
            {
                var clip = animation.GetClip(item.Key);
                if (clip != null)
                {
                    var events = clip.events;
                    List<AnimationEvent> ret = new List<AnimationEvent>();
                    // Walks backwards, so the rebuilt array holds the kept events in reverse of
                    // their original order.
                    for (int i = events.Length - 1; i >= 0; i--)
                    {
                        var param = events[i];
                        bool bNeedRemove = false;
                        if (param.objectReferenceParameter is AnimAudioEvent)
                        {
                            var animaudio = param.objectReferenceParameter as AnimAudioEvent;
                            bNeedRemove = animaudio.id == player.ObjID;
                        }
                        else if (param.objectReferenceParameter is AnimParticleEvent)
                        {
                            var animParticle = param.objectReferenceParameter as AnimParticleEvent;
                            bNeedRemove = animParticle.id == player.ObjID;
                        }
                        if (!bNeedRemove)
                        {
                            ret.Add(events[i]);
                        }
                    }
                    // Assigning the filtered array back is what changes the clip, because the
                    // array read from events is a copy.
                    clip.events = ret.ToArray();
                }
            }

            //remove all callback event .
            foreach (var item in mAnimEventScriptableObjects)
            {
                ScriptableObject.Destroy(item);
            }
            mAnimEventScriptableObjects.Clear();
        }

        /// <summary>
        /// Returns silently when the fighter, its view object or its config is missing, which
        /// leaves the component invalid. It reuses an existing Animation or adds one, and disables
        /// autoplay so nothing runs until Play is called. It is safe to call again: the lookup is
        /// built only once, and the event and mixing records skip clips already handled.
        /// </summary>
        public void InitConfig(Fighter _player)
        {
            if (_player == null || _player.ViewComp == null || _player.ViewComp.gameObject == null || _player.Config == null)
                return;

            player = _player;
            animation = player.ViewComp.gameObject.GetComponent<Animation>();
            if (animation == null)
            {
                animation = player.ViewComp.gameObject.AddComponent<Animation>();
            }
            // Starts at AlwaysAnimate; Update later switches culling once distance checks begin.
            animation.cullingType = AnimationCullingType.AlwaysAnimate;
            animation.playAutomatically = false;




            // Dictionary.Add throws on duplicate keys, so the table is built only on the first
            // successful call.
            if (animStateConfig == null)
            {
                if (player == null || player.Config == null || player.Config.playerAnimStateConfig == null)
                    return;
                animStateConfig = player.Config.playerAnimStateConfig;
                // Fills every AnimStateType below Max with the same weapon-by-posture table.
                for (int i = 0; i < (int)AnimStateType.Max; i++)
                {
                    var type = (AnimStateType)i;
                    animConfigDict.Add(type, new Dictionary<FighterAnimStateType, Dictionary<PostureState, PlayerAnimInfo>>());
                    animConfigDict[type].Add(FighterAnimStateType.State_Fist, new Dictionary<PostureState, PlayerAnimInfo>());
                    animConfigDict[type].Add(FighterAnimStateType.State_CoolWeapon, new Dictionary<PostureState, PlayerAnimInfo>());
                    animConfigDict[type].Add(FighterAnimStateType.State_Gun, new Dictionary<PostureState, PlayerAnimInfo>());
                    animConfigDict[type].Add(FighterAnimStateType.State_ShotGun, new Dictionary<PostureState, PlayerAnimInfo>());
                    animConfigDict[type].Add(FighterAnimStateType.State_CoolWeapon_Long, new Dictionary<PostureState, PlayerAnimInfo>());

                    // For each weapon state, POSTURE_STAND maps to standState and POSTURE_CRNCH
                    // maps to crouchState. Any other posture has no entry.
                    animConfigDict[type][FighterAnimStateType.State_Fist].Add(PostureState.POSTURE_STAND, animStateConfig.stateFist.standState);
                    animConfigDict[type][FighterAnimStateType.State_Fist].Add(PostureState.POSTURE_CRNCH, animStateConfig.stateFist.crouchState);
                    animConfigDict[type][FighterAnimStateType.State_CoolWeapon].Add(PostureState.POSTURE_STAND, animStateConfig.stateCoolWeapon.standState);
                    animConfigDict[type][FighterAnimStateType.State_CoolWeapon].Add(PostureState.POSTURE_CRNCH, animStateConfig.stateCoolWeapon.crouchState);
                    animConfigDict[type][FighterAnimStateType.State_Gun].Add(PostureState.POSTURE_STAND, animStateConfig.stateGun.standState);
                    animConfigDict[type][FighterAnimStateType.State_Gun].Add(PostureState.POSTURE_CRNCH, animStateConfig.stateGun.crouchState);
                    animConfigDict[type][FighterAnimStateType.State_ShotGun].Add(PostureState.POSTURE_STAND, animStateConfig.stateShotGun.standState);
                    animConfigDict[type][FighterAnimStateType.State_ShotGun].Add(PostureState.POSTURE_CRNCH, animStateConfig.stateShotGun.crouchState);
                    animConfigDict[type][FighterAnimStateType.State_CoolWeapon_Long].Add(PostureState.POSTURE_STAND, animStateConfig.stateCoolWeaponLong.standState);
                    animConfigDict[type][FighterAnimStateType.State_CoolWeapon_Long].Add(PostureState.POSTURE_CRNCH, animStateConfig.stateCoolWeaponLong.crouchState);
                }
            }

            //record animation event data.
            var dicAnim = config.TableConfigs.getTableConf<AnimationConfig>();
            foreach (var item in dicAnim)
            {
                var animConfig = item.Value as AnimationConfig;
                if (animConfig == null)
                    continue;
                for (int i = 0; i < animConfig.animationParams.Count; i++)
                {
                    _RecordAnimEvent(animConfig.animationParams[i]);
                    _RecordMixingTransform(animConfig.animationParams[i]);
                }
            }
        }
        /// <summary>
        /// Returns early while invalid, for example after the fighter dies, so a dead fighter's
        /// animations are no longer advanced here.
        /// </summary>
        void Update()
        {
            if (!valid)
                return;

            Fighter localFighter = Helper.LocalFighter;
            if (localFighter != null)
            {
                if (CullingCheckTimer.bIsActive && CullingCheckTimer.bIsPassed)
                {
                    CullingCheckTimer.ResetAsContinuousTimer();
                    // For example, 30 units away switches to BasedOnRenderers, while 20 units
                    // restores AlwaysAnimate.
                    float dist = Vector3.Distance(localFighter.Position.ToUVector3(), player.Position.ToUVector3());
                    if (dist > MaxAnimPlayDistance)
                    {
                        animation.cullingType = AnimationCullingType.BasedOnRenderers;
                    }
                    else
                    {
                        animation.cullingType = AnimationCullingType.AlwaysAnimate;
                    }
                }
            }
            // UpdateClient runs before the walk update, so a finished one-shot is advanced before
            // walk, run or idle clips are requested in the same tick.
            if(UpdateTimer.bIsPassed && UpdateTimer.bIsActive){
                UpdateTimer.ResetAsContinuousTimer();
                UpdateClient();
                UpdateWalkAnimation();
            }
        }
        /// <summary>
        /// Orders by ascending layer and returns 0 for equal layers. Layers within mAnims are
        /// unique, so ties do not arise there.
        /// </summary>
        private int ComparisonAnimParam(PlayAnimParam param1, PlayAnimParam param2)
        {
            if (param1.animParam.layer > param2.animParam.layer)
            {
                return 1;
            }
            else if (param1.animParam.layer < param2.animParam.layer)
            {
                return -1;
            }
            return 0;
        }

        /// play all animation according to data in PlayAnimParam
        private void DoPlay(PlayAnimParam param)
        {
            if (mbPausePlay == false)
            {
                var animationState = animation[param.animParam.animName];
                animationState.enabled = true;
                if (animationState != null)
                {
                    animationState.layer = param.animParam.layer;
                    animationState.speed = param.animParam.speed * param.animSpeedPercent;
                    animationState.wrapMode = param.animParam.isLoop ? WrapMode.Loop : WrapMode.Once;
                    animationState.blendMode = AnimationBlendMode.Blend;
                }
                if (animation.IsPlaying(param.animParam.animName))
                {
                    animation.Stop(param.animParam.animName);
                }
                animation.CrossFade(param.animParam.animName, param.animParam.blendTime, PlayMode.StopSameLayer);
            }
        }


        /// <summary>
        /// play animation in animation config by index (once play this animation as default)
        /// </summary>
        /// <param name="animationConfigID"></param>
        /// <param name="index"></param>
        /// <param name="animSpeedPercent"></param>
        public void Play(string animationConfigID, int index = 0, float animSpeedPercent = 1f)
        {
            var animationConfig = config.TableConfigs.getConfById<AnimationConfig>(animationConfigID);
            if (animationConfig != null)
            {
                Play(animationConfig, index, animSpeedPercent);
            }
        }

        /// <summary>
        /// config animation config and filter (animation config maybe has loop animation ,such as idle ,run ,move)
        /// </summary>
        /// <param name="animationConfig"></param>
        /// <param name="index"></param>
        /// <param name="animSpeedPercent"></param>
        public void Play(AnimationConfig animationConfig, int index = 0, float animSpeedPercent = 1f)
        {
            if (animationConfig == null || index < 0 || index >= animationConfig.animationParams.Count)
                return;

            PlayAnimParam par = new PlayAnimParam(animationConfig, index, animSpeedPercent);

            if (this.animation == null || (par.animParam.isLoop && animation.IsPlaying(par.animParam.animName)))
            {
                return;
            }

            Play(par);
        }

        /// <summary>
        /// play next animation in list ,has same animation layer and after it in list ,skip it 
        /// </summary>
        /// <returns></returns>
        public bool PlayNext()
        {
            bool rs = true;
            if (!mCurPlayAnimParam.valid || (!mCurPlayAnimParam.animParam.isLoop && !mCurPlayAnimParam.animParam.autoPlayNext))
            {
                rs = false;
            }

            if (!rs)
            {
                if (mAnims.Contains(mCurPlayAnimParam))
                    mAnims.Remove(mCurPlayAnimParam);
                mCurPlayAnimParam = PlayAnimParam.Empty;
            }
            else
            {
                mCurPlayAnimParam.animIndex += 1;
                rs = Play(mCurPlayAnimParam);
            }

            if (rs)
            {
                UpdatePlay();
            }
            return rs;
        }

        /// <summary>
        /// call unity animation play interface ,according to animation config ,update this animation,speed
        /// </summary>
        /// <returns></returns>
        private bool Play(PlayAnimParam playAnimParam)
        {
            bool rs = false;
            var animConfig = playAnimParam.animParam;
            if (player != null && animation != null && animConfig != null)
            {
                if (animation.GetClip(animConfig.animName) != null)
                {
                    if (animConfig.cancelAll)
                    {
                        mAnims.Clear();
                    }
                    for (int i = 0; i < mAnims.Count; i++)
                    {
                        if (mAnims[i].animParam.layer == animConfig.layer)
                        {
                            mAnims.RemoveAt(i);
                            --i;
                        }
                    }
                    mAnims.Add(playAnimParam);

                    if (mAnims.Count > 1)
                    {
                        mAnims.Sort(ComparisonAnimParam);
                        rs = mAnims[mAnims.Count - 1].animParam.animName == animConfig.animName;
                    }
                    if (mAnims.Count == 1)
                    {
                        rs = true;
                    }

                    DoPlay(playAnimParam);

                    if (rs)
                    {
                        mCurPlayAnimParam = playAnimParam;
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarningFormat("Animation is missing in player prefab : {0}", animConfig.animName);
                }
            }
            return rs;
        }


        /// <summary>
        /// update one animation speed
        /// </summary>
        /// <param name="clipName"></param>
        /// <param name="speed"></param>
        public void SetAnimPlaySpeed(string clipName, float speed)
        {
            if (!valid)
                return;

            var animationState = animation[clipName];
            if (animationState != null && animationState.speed != 0)
            {
                animationState.speed = speed;
            }
        }

        /// <summary>
        /// update animation speed what is in playing
        /// </summary>
        /// <param name="speed"></param>
        public void SetCurAnimPlaySpeed(float speed)
        {
            if (!valid || !mCurPlayAnimParam.valid)
                return;

            var animationState = animation[mCurPlayAnimParam.animParam.animName];
            if (animationState != null && animationState.speed != 0)
            {
                animationState.speed = speed;
                mCurPlayAnimParam.animSpeedPercent = speed / mCurPlayAnimParam.animParam.speed;
            }
        }

        /// <summary>
        ///  unity interface call : stop one animation ,it will update next animation (eg : stop 2layer ,3layer will be play)
        /// </summary>
        /// <param name="stopAnimName"></param>
        /// <param name="bPlayLast"></param>
        private void StopByName(string stopAnimName, bool bPlayLast = false)
        {
            if (!valid)
                return;

            if (animation.GetClip(stopAnimName) != null)
            {
                bool bPlayLastAnim = false;
                int count = mAnims.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    if (mAnims[i].animParam.animName == stopAnimName)
                    {
                        bPlayLastAnim = i == (count - 1);
                        mAnims.RemoveAt(i);
                    }
                }
                animation.Stop(stopAnimName);
                if (bPlayLast)
                {
                    UpdatePlay();
                }
            }
        }


        /// <summary>
        /// stop animation by animation config id ,it just find config from table value ,then call like the function stop by animation config .
        /// </summary>
        /// <param name="animationConfigID"></param>
        /// <param name="bOnlyStopLoop"></param>
        public void Stop(string animationConfigID, bool bOnlyStopLoop = false)
        {
            var animationConfig = config.TableConfigs.getConfById<AnimationConfig>(animationConfigID);
            if (animationConfig != null)
            {
                Stop(animationConfig, bOnlyStopLoop);
            }
        }


        /// <summary>
        /// stop all animations of this config right now , it just as forced action ,just use it at some abnormal time .
        /// </summary>
        /// <param name="animationConfig"></param>
        /// <param name="bOnlyStopLoop"></param>
        public void Stop(AnimationConfig animationConfig, bool bOnlyStopLoop = false)
        {
            if (animationConfig == null || animationConfig.animationParams == null || animation == null)
                return;
            for (int i = 0; i < animationConfig.animationParams.Count; i++)
            {
                PlayAnimParam par = new PlayAnimParam(animationConfig, i, 1f);

                if (!par.valid)
                    continue;

                if (bOnlyStopLoop == false || par.animParam.isLoop)
                {
                    Stop(par);
                }
            }

        }

        /// <summary>
        /// stop animation by one animation ,if it is current animation ,remove from animation list and reset as current animation
        /// </summary>
        /// <param name="playAnimParam"></param>
        private void Stop(PlayAnimParam playAnimParam)
        {
            if (animation == null || !playAnimParam.valid)
                return;

            StopByName(playAnimParam.animParam.animName);
            if (playAnimParam == mCurPlayAnimParam)
            {
                if (mAnims.Contains(mCurPlayAnimParam))
                    mAnims.Remove(mCurPlayAnimParam);
                mCurPlayAnimParam = PlayAnimParam.Empty;
            }
        }

        /// <summary>
        /// stop all animation by this fighter : temporary : just use when player change weapon .
        /// </summary>
        public void StopAll()
        {
            List<PlayAnimParam> saveParams = new List<PlayAnimParam>(mAnims);
            foreach (var animParam in saveParams)
            {
                Stop(animParam);
            }
            if (this.animation != null)
            {
                this.animation.Stop();
            }
        }

        /// <summary>
        /// stop current animation state ,immediately
        /// </summary>
        public void StopCurAnimation()
        {
            Stop(mCurPlayAnimParam);
        }


        /// <summary>
        /// call by frame ,when timeout remove it from list ,and play last animation
        /// </summary>
        public void UpdateClient()
        {
            if (mCurPlayAnimParam.valid && !animation.IsPlaying(mCurPlayAnimParam.animParam.animName))
            {
                PlayNext();
            }
        }

        /// <summary>
        /// if another animations cancelled ,then play last animation by this fighter
        /// </summary>
        /// <returns></returns>
        public bool UpdatePlay()
        {
            if (mAnims.Count > 0)
            {
                return Play(mAnims[mAnims.Count - 1]);
            }
            return false;
        }

        /// <summary>
        ///  pause every animations playing
        /// </summary>
        public void PauseAnimation()
        {

            if (valid)
            {
                foreach (var animParam in mAnims)
                {
                    var animationState = animation[animParam.animParam.animName];
                    if (animationState != null)
                    {
                        animationState.speed = 0f;
                    }
                }
                mbPausePlay = true;
            }
        }

        /// <summary>
        /// recover every pause animations
        /// </summary>
        public void RecoverAnimation()
        {
            if (valid)
            {
                foreach (var animParam in mAnims)
                {
                    var animationState = animation[animParam.animParam.animName];
                    if (animationState != null)
                    {
                        animationState.speed = animParam.animSpeedPercent * animParam.animParam.speed;
                    }
                }
                mbPausePlay = false;
                UpdatePlay();
            }
        }


        /// <summary>
        /// update fighter walking animation , it will auto update left ,right ,back animation according to angle between player forward and fighter forward .
        /// </summary>
        private void UpdateWalkAnimation()
        {
            if (animStateConfig == null)
                return;
            if (player.WalkComp.bIsMoving)
            {
                if (player.StateComp.CanMove())
                {
                    int angle = 0;
                    Vector3 playerForward = player.WalkComp.Forward.normalized;
                    Vector3 fighterForward = player.ViewComp.gameObject.transform.forward;
                    angle = System.Convert.ToInt32(Math.Round(Vector3.Angle(playerForward, fighterForward)));
                    var cross = Vector3.Cross(playerForward, fighterForward);
                    if (cross.y < 0)
                    {
                        angle = -angle;
                    }
                    if (angle > -45 && angle < 45)
                    {
                        Play(moveConfig, 0);
                    }
                    else if (angle >= 45 && angle < 135)
                    {
                        Play(moveConfig, 3);
                    }
                    else if (angle > -135 && angle <= -45)
                    {
                        Play(moveConfig, 2);
                    }
                    else
                    {
                        Play(moveConfig, 1);
                    }
                    UpdateMoveAnimSpeed();
                }
            }
            // Idle is requested only when not moving and idle's first clip is not already playing.
            if (!player.WalkComp.bIsMoving && !animation.IsPlaying(idleConfig.animationParams[0].animName))
            {
                PlayIdleAnim();
            }

        }

        /// <summary>
        /// update fighter walking animation speed ,according to fighter MoveSpeed.
        /// </summary>
        private void UpdateMoveAnimSpeed()
        {
            if (!valid || moveConfig == null || moveConfig.animationParams == null) return;

            for (int i = 0; i < moveConfig.animationParams.Count; i++)
            {
                var param = moveConfig.animationParams[i];
                if (param == null || !animation.IsPlaying(param.animName))
                    continue;

                animation[param.animName].speed = param.speed * moveSpeedPercent;
            }
        }

        /// <summary>
        /// record all animation event from animation config ,not from animation clip .
        /// </summary>
        /// <param name="animationParam"></param>
        private void _RecordAnimEvent(AnimationParam animationParam)
        {
            if (animationParam == null || animationParam.animationEventParams == null || animationParam.animationEventParams.Count == 0
                    || animation.GetClip(animationParam.animName) == null)
            {
                return;
            }

            //duplicate check
            if (mRawAnimEventRecordDict.ContainsKey(animationParam.animName))
            {
                return;
            }

            var animEvents = animation.GetClip(animationParam.animName);
            for (int i = 0; i < animationParam.animationEventParams.Count; i++)
            {
                var animEventParam = animationParam.animationEventParams[i];
                if (animEventParam.eventTime > animation[animationParam.animName].length)
                {
                    UnityEngine.Debug.LogErrorFormat("Animation event time is more than it's whole length ! pls check config , animation name : {0}", animationParam.animName);
                    return;
                }
                if (!mRawAnimEventRecordDict.ContainsKey(animationParam.animName))
                {
                    mRawAnimEventRecordDict.Add(animationParam.animName, new List<AnimationEventParam>());
                }

                bool bNeedAdd = true;
                var list = mRawAnimEventRecordDict[animationParam.animName];
                foreach (var item in list)
                {
                    if (item == null) continue;
                    if (IsEqualAnimationEventParam(item, animEventParam))
                    {
                        bNeedAdd = false;
                        break;
                    }
                }

                if (bNeedAdd)
                {
                    mRawAnimEventRecordDict[animationParam.animName].Add(animEventParam);
                    _AddAnimEvent(animationParam.animName, animEventParam);
                }
            }
        }


        /// <summary>
        /// Equal means same time, same function name, and audio and particle configs that match
        /// under ==. A null on either side counts as not equal.
        /// </summary>
        private bool IsEqualAnimationEventParam(AnimationEventParam param1, AnimationEventParam param2)
        {
            if (param1 == null || param2 == null) return false;
            if (param1.eventTime == param2.eventTime && param1.functionName == param2.functionName && param1.audioConfig == param2.audioConfig && param1.particleConfig == param2.particleConfig)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Applies only when a mix bone name is set, the clip exists and the component is valid.
        /// Recursive AddMixingTransform limits the clip to that bone and its children. If the
        /// locator is missing, nothing is recorded, so a later call can retry.
        /// </summary>
        private void _RecordMixingTransform(AnimationParam animationParam)
        {
            if (animationParam == null || string.IsNullOrEmpty(animationParam.mixBoneName)
                || mMixingRecordList.Contains(animationParam.animName)
                || animation.GetClip(animationParam.animName) == null
                 || !valid
                )
            {
                return;
            }
            var locator = player.ViewComp.GetLocator(animationParam.mixBoneName);
            if (locator != null)
            {
                animation[animationParam.animName].AddMixingTransform(locator.transform, true);
                mMixingRecordList.Add(animationParam.animName);
            }
        }
        /// <summary>
        /// One param can yield up to three separate clip events. Particle and audio events carry a
        /// payload tagged with this fighter's ObjID, which the callbacks and OnDestroy filter on.
        /// The particle parent defaults to the view root when no attach node is given.
        /// </summary>
        private void _AddAnimEvent(string animName, AnimationEventParam animationEventParam)
        {
            if (!valid)
                return;
            //check particle event .

            if (animationEventParam.particleConfig != null && animationEventParam.particleConfig != null)
            {
                GameObject parent = string.IsNullOrEmpty(animationEventParam.particleConfig.attachNode) ? player.ViewComp.gameObject : player.ViewComp.GetLocator(animationEventParam.particleConfig.attachNode);

                var animationEvent = new AnimationEvent();
                // Unity delivers clip events by function name to scripts on the GameObject that
                // owns the Animation, so the callbacks below are reached through these strings
                // rather than called directly.
                animationEvent.functionName = "DoAnimParticleEvent";
                animationEvent.time = animationEventParam.eventTime;
                var animParticleEvent = ScriptableObject.CreateInstance<AnimParticleEvent>();
                animParticleEvent.Init(player.ObjID, animationEventParam.particleConfig.effectName, animationEventParam.particleConfig.bUpdateRotation, parent, animationEventParam.particleConfig.lastTime);
                animationEvent.objectReferenceParameter = animParticleEvent;

                animation.GetClip(animName).AddEvent(animationEvent);
                if (!mAnimEventScriptableObjects.Contains(animParticleEvent))
                {
                    mAnimEventScriptableObjects.Add(animParticleEvent);
                }
            }
            if (!string.IsNullOrEmpty(animationEventParam.functionName))
            {
                var animationEvent = new AnimationEvent();
                animationEvent.functionName = animationEventParam.functionName;
                animationEvent.time = animationEventParam.eventTime;
                var clip = animation.GetClip(animName);
                // Skipped when the clip already holds an event with the same name and time, so the
                // callback does not fire twice.
                if (!Array.Exists(clip.events, item => item.functionName == animationEvent.functionName && item.time == animationEvent.time))
                {
                    clip.AddEvent(animationEvent);
                }
            }
            if (animationEventParam.audioConfig != null)
            {
                var animationEvent = new AnimationEvent();
                animationEvent.functionName = "DoAnimAudioEvent";
                animationEvent.time = animationEventParam.eventTime;
                var animAudioEvent = ScriptableObject.CreateInstance<AnimAudioEvent>();
                animAudioEvent.Init(player.ObjID, animationEventParam.audioConfig, player.ViewComp.gameObject, player.IsSelf);
                animationEvent.objectReferenceParameter = animAudioEvent;

                animation.GetClip(animName).AddEvent(animationEvent);
                if (!mAnimEventScriptableObjects.Contains(animAudioEvent))
                {
                    mAnimEventScriptableObjects.Add(animAudioEvent);
                }
            }
        }
        /// <summary>
        /// create effect event callback
        /// </summary>
        /// <param name="animParticleEvent"></param>
        private void DoAnimParticleEvent(AnimParticleEvent animParticleEvent)
        {
            if (animParticleEvent == null)
            {
                Global.Log.Error("DoAnimParticleEvent failed, animParticleEvent is null.");
                return;
            }
            if (player == null || animParticleEvent.id != player.ObjID)
                return;
            Helper.EffectComp.CreateEffect(animParticleEvent.path, animParticleEvent.bUpdateRotation, animParticleEvent.parent, player, true, animParticleEvent.lastTime);
        }

        /// <summary>
        /// play audio event callback
        /// </summary>
        /// <param name="animAudioEvent"></param>
        private void DoAnimAudioEvent(AnimAudioEvent animAudioEvent)
        {
            if (animAudioEvent == null)
            {
                Global.Log.Error("DoAnimAudioEvent failed, animAudioEvent is null.");
                return;
            }
            if (player == null || animAudioEvent.id != player.ObjID || AudioManager.Instance == null)
                return;

            AudioManager.Instance.Play(animAudioEvent.audioConfig, animAudioEvent.parent, animAudioEvent.bUseSelfVolume);
        }

        /// <summary>
        /// fighter die animation ,by force play ,dis care this animation is playing or not .
        /// </summary>
        public void PlayDieAnim()
        {
            StopAll();
            Play(dieConfig, 0);
        }

        /// <summary>
        /// Whether roll becomes current depends on its layer relative to the other entries in
        /// mAnims.
        /// </summary>
        public void PlayRollAnim()
        {
            Play(rollConfig, 0);
        }
        /// <summary>
        /// back to idle animation ,just use when fighter don't move .
        /// </summary>
        public void PlayIdleAnim()
        {
            Play(idleConfig, 0);
        }

        /// <summary>
        /// play pickup animation
        /// </summary>
        public void PlayPickupAnim()
        {
            Play(pickupConfig, 0);
        }

        /// <summary>
        /// play reload animation
        /// </summary>
        public void PlayReloadAnim()
        {
            Play(reloadConfig, 0, reloadSpeedPercent);
        }
    }
}
