/*
 * Decodes animation settings in three nested levels. AnimationConfig holds a name and a counted
 * list of AnimationParam. Each AnimationParam holds playback options and a counted list of
 * AnimationEventParam. Each AnimationEventParam holds a time, a function name, and particle and
 * audio configs found by id. AnimationConfig.load calls AnimationParam.load, which calls
 * AnimationEventParam.load, all reading the same DataLine, so each nested entry's data sits inline
 * before the next slot's presence check.
 */
using System.Collections.Generic;
using System.Text;

namespace config.effect{
    public class AnimationConfig : IdConf {

        private string _name;
        /// <summary>
        /// Entries may be null: an absent inline object still takes a slot, so list indexes match
        /// the slot positions in the row.
        /// </summary>
        private List<AnimationParam> _animationParams = new List<AnimationParam>();

        public AnimationConfig() {
        }

        public string name {
            get {
                return this._name;
            }
        }

        public List<AnimationParam> animationParams {
            get {
                return this._animationParams;
            }
        }

        // Destructor
        ~AnimationConfig() {
        }

        public override void load(DataLine dl) {            
            _name = Decoder.decodeString(dl);
            // The count is read once. For each slot, hasObject chooses between loading a new
            // AnimationParam and adding null. For example, a count of 3 with the second slot empty
            // gives [param, null, param]. Entries are appended to the list created at
            // construction.
            for (int i = Decoder.decodeInt(dl), j = 0; j < i; j++) {
                if (Decoder.hasObject(dl)) {
                    AnimationParam one = new AnimationParam();
                    one.load(dl);
					_animationParams.Add(one);
                }
                else {
                    _animationParams.Add(null);
                }
            }
        }
    }

    /// <summary>
    /// Reached only through an AnimationParam's event list. Its particle and audio fields hold
    /// whatever TableConfigs returns for the decoded id strings.
    /// </summary>
    public class AnimationEventParam {

        private float _eventTime;
        private string _functionName;
        private ParticleConfig _particleConfig;
        private AudioConfig _audioConfig;

        public AnimationEventParam() {
        }

        public float eventTime {
            get {
                return this._eventTime;
            }
        }

        public string functionName {
            get {
                return this._functionName;
            }
        }

        public ParticleConfig particleConfig {
            get {
                return this._particleConfig;
            }
        }

        public AudioConfig audioConfig {
            get {
                return this._audioConfig;
            }
        }

        // Destructor
        ~AnimationEventParam() {
        }

        public void load(DataLine dl) {
            _eventTime = Decoder.decodeFloat(dl);
            _functionName = Decoder.decodeString(dl);
            // Both references are looked up by string id. A ParticleConfig id is expected first
            // and an AudioConfig id second, so reversing them would pass each id to the wrong
            // table.
            _particleConfig = TableConfigs.getConfById<ParticleConfig>(Decoder.decodeString(dl));
            _audioConfig = TableConfigs.getConfById<AudioConfig>(Decoder.decodeString(dl));
        }
    }

    /// <summary>
    /// Not an IdConf; it exists only inside an AnimationConfig list. It reads eleven scalar fields
    /// before its event list.
    /// </summary>
    public class AnimationParam {

        private string _animName;
        private bool _cancelCurrent;
        private bool _cancelAll;
        private int _layer;
        private float _delayTime;
        private float _blendTime;
        private bool _bNoTimeScale;
        private bool _isLoop;
        private bool _autoPlayNext;
        private float _speed;
        private string _mixBoneName;
        private List<AnimationEventParam> _animationEventParams = new List<AnimationEventParam>();

        public AnimationParam() {
        }

        public string animName {
            get {
                return this._animName;
            }
        }

        public bool cancelCurrent {
            get {
                return this._cancelCurrent;
            }
        }

        public bool cancelAll {
            get {
                return this._cancelAll;
            }
        }

        public int layer {
            get {
                return this._layer;
            }
        }

        public float delayTime {
            get {
                return this._delayTime;
            }
        }

        public float blendTime {
            get {
                return this._blendTime;
            }
        }

        public bool bNoTimeScale {
            get {
                return this._bNoTimeScale;
            }
        }

        public bool isLoop {
            get {
                return this._isLoop;
            }
        }

        public bool autoPlayNext {
            get {
                return this._autoPlayNext;
            }
        }

        public float speed {
            get {
                return this._speed;
            }
        }

        public string mixBoneName {
            get {
                return this._mixBoneName;
            }
        }

        public List<AnimationEventParam> animationEventParams {
            get {
                return this._animationEventParams;
            }
        }

        // Destructor
        ~AnimationParam() {
        }

        /// <summary>
        /// Field order is: a string, two bools, an int, two floats, three bools, a float, a string,
        /// then the event list. A type mismatch at any step misaligns everything after it,
        /// including the next AnimationParam in the parent list.
        /// </summary>
        public void load(DataLine dl) {
            _animName = Decoder.decodeString(dl);
            _cancelCurrent = Decoder.decodeBool(dl);
            _cancelAll = Decoder.decodeBool(dl);
            _layer = Decoder.decodeInt(dl);
            _delayTime = Decoder.decodeFloat(dl);
            _blendTime = Decoder.decodeFloat(dl);
            _bNoTimeScale = Decoder.decodeBool(dl);
            _isLoop = Decoder.decodeBool(dl);
            _autoPlayNext = Decoder.decodeBool(dl);
            _speed = Decoder.decodeFloat(dl);
            _mixBoneName = Decoder.decodeString(dl);
            // Same counted pattern as the parent: null for an absent event. For example, a count
            // of 2 with both slots absent yields two null entries.
            for (int i = Decoder.decodeInt(dl), j = 0; j < i; j++) {
                if (Decoder.hasObject(dl)) {
                    AnimationEventParam one = new AnimationEventParam();
                    one.load(dl);
					_animationEventParams.Add(one);
                }
                else {
                    _animationEventParams.Add(null);
                }
            }
        }
    }
}
