/*
 * Holds one particle effect row: description, effect name and attach node strings, a rotation
 * flag, a float duration, an optional offset Position and a preload count. CollisionConfig and
 * AnimationEventParam store these rows through lookups by id.
 */
using System.Text;

using config.common;

namespace config.effect{
    public class ParticleConfig : IdConf {

        private string _desc;
        private string _effectName;
        private string _attachNode;
        private bool _bUpdateRotation;
        private float _lastTime;
        /// <summary>
        /// Null when the row has no inline Position.
        /// </summary>
        private Position _relativeEntityPos;
        private int _preloadNum;

        public ParticleConfig() {
        }

        public string desc {
            get {
                return this._desc;
            }
        }

        public string effectName {
            get {
                return this._effectName;
            }
        }

        public string attachNode {
            get {
                return this._attachNode;
            }
        }

        public bool bUpdateRotation {
            get {
                return this._bUpdateRotation;
            }
        }

        public float lastTime {
            get {
                return this._lastTime;
            }
        }

        public Position relativeEntityPos {
            get {
                return this._relativeEntityPos;
            }
        }

        public int preloadNum {
            get {
                return this._preloadNum;
            }
        }

        // Destructor
        ~ParticleConfig() {
        }

        public override void load(DataLine dl) {
            _desc = Decoder.decodeString(dl);
            _effectName = Decoder.decodeString(dl);
            _attachNode = Decoder.decodeString(dl);
            _bUpdateRotation = Decoder.decodeBool(dl);
            // A float read between the rotation flag and the optional Position.
            _lastTime = Decoder.decodeFloat(dl);
            // hasObject decides whether three Position floats follow. preloadNum is read next in
            // either case, so its place in the row depends on this branch.
            if (Decoder.hasObject(dl)) {
                _relativeEntityPos = new Position();
                _relativeEntityPos.load(dl);
            } else {
                _relativeEntityPos = null;
            }
            _preloadNum = Decoder.decodeInt(dl);
        }
    }
}
