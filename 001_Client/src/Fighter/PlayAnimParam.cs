/*
 * Describes one animation playback request and the payloads of particle and audio animation
 * events. PlayAnimParam is a value type that picks one entry of an AnimationConfig's
 * animationParams by index, with a speed percent, and its equality ignores the speed. The two
 * ScriptableObject event classes keep their values in public fields that are set in one Init call.
 */
using config.effect;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 一次动画播放：动画配置中的第几段及速度
    /// </summary>
    public struct PlayAnimParam
    {
        /// <summary>
        /// Empty has a null config, so valid is false and animParam returns null for it.
        /// </summary>
        public static readonly PlayAnimParam Empty = new PlayAnimParam(null, 0, 1f);

        public AnimationConfig animationConfig;
        public int animIndex;
        public float animSpeedPercent;

        public PlayAnimParam(AnimationConfig animationConfig, int animIndex, float animSpeedPercent)
        {
            this.animationConfig = animationConfig;
            this.animIndex = animIndex;
            this.animSpeedPercent = animSpeedPercent;
        }

        public bool valid
        {
            // True only for a non-null config and an index inside animationParams; with 3 entries,
            // 0 to 2 pass while -1 and 3 fail.
            get { return animationConfig != null && animIndex >= 0 && animIndex < animationConfig.animationParams.Count; }
        }

        public AnimationParam animParam
        {
            get { return valid ? animationConfig.animationParams[animIndex] : null; }
        }

        public static bool operator ==(PlayAnimParam a, PlayAnimParam b)
        {
            // animSpeedPercent is not compared, so the same config and index played at different
            // speeds count as equal.
            return a.animationConfig == b.animationConfig && a.animIndex == b.animIndex;
        }

        public static bool operator !=(PlayAnimParam a, PlayAnimParam b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PlayAnimParam && this == (PlayAnimParam)obj;
        }

        public override int GetHashCode()
        {
            // Uses only the two fields that == compares; a null config adds 0, so Empty hashes to
            // 0.
            return (animationConfig == null ? 0 : animationConfig.GetHashCode()) ^ animIndex;
        }
    }

    /// <summary>
    /// 动画事件参数：播放特效
    /// </summary>
    public class AnimParticleEvent : ScriptableObject
    {
        public uint id;
        public string path;
        public bool bUpdateRotation;
        public GameObject parent;
        public float lastTime;

        public void Init(uint id, string path, bool bUpdateRotation, GameObject parent, float lastTime)
        {
            this.id = id;
            this.path = path;
            this.bUpdateRotation = bUpdateRotation;
            this.parent = parent;
            this.lastTime = lastTime;
        }
    }

    /// <summary>
    /// 动画事件参数：播放音效
    /// </summary>
    public class AnimAudioEvent : ScriptableObject
    {
        public uint id;
        public AudioConfig audioConfig;
        public GameObject parent;
        public bool bUseSelfVolume;

        public void Init(uint id, AudioConfig audioConfig, GameObject parent, bool bUseSelfVolume)
        {
            this.id = id;
            this.audioConfig = audioConfig;
            this.parent = parent;
            this.bUseSelfVolume = bUseSelfVolume;
        }
    }
}
