/*
 * Holds one sound row: description, clip path, BGM and loop flags, priority, two volumes, pitch, a
 * 3D flag, two integer distances and a preload number. load reads these twelve values in declared
 * order, and the properties return them unchanged. AnimationEventParam and CollisionConfig refer
 * to these rows by id through TableConfigs.
 */
using System.Text;

namespace config.effect{
    public class AudioConfig : IdConf {

        private string _desc;
        private string _clipPath;
        private bool _isBGM;
        private bool _isLoop;
        private int _priority;
        /// <summary>
        /// Two separate floats read back to back. load keeps both exactly as decoded, with no
        /// clamping to any range.
        /// </summary>
        private float _volumeSelf;
        private float _volumeEnemy;
        private float _pitch;
        private bool _is3D;
        /// <summary>
        /// Decoded as ints, not floats. load stores both as read and does not compare minDistance
        /// with maxDistance.
        /// </summary>
        private int _minDistance;
        private int _maxDistance;
        private int _preloadNum;

        public AudioConfig() {
        }

        public string desc {
            get {
                return this._desc;
            }
        }

        public string clipPath {
            get {
                return this._clipPath;
            }
        }

        public bool isBGM {
            get {
                return this._isBGM;
            }
        }

        public bool isLoop {
            get {
                return this._isLoop;
            }
        }

        public int priority {
            get {
                return this._priority;
            }
        }

        public float volumeSelf {
            get {
                return this._volumeSelf;
            }
        }

        public float volumeEnemy {
            get {
                return this._volumeEnemy;
            }
        }

        public float pitch {
            get {
                return this._pitch;
            }
        }

        public bool is3D {
            get {
                return this._is3D;
            }
        }

        public int minDistance {
            get {
                return this._minDistance;
            }
        }

        public int maxDistance {
            get {
                return this._maxDistance;
            }
        }

        public int preloadNum {
            get {
                return this._preloadNum;
            }
        }

        // Destructor
        ~AudioConfig() {
        }

        /// <summary>
        /// There are no nested objects or lists, so each line consumes exactly one value. Inserting
        /// a field anywhere shifts all the reads after it.
        /// </summary>
        public override void load(DataLine dl) {
            _desc = Decoder.decodeString(dl);
            _clipPath = Decoder.decodeString(dl);
            _isBGM = Decoder.decodeBool(dl);
            _isLoop = Decoder.decodeBool(dl);
            _priority = Decoder.decodeInt(dl);
            _volumeSelf = Decoder.decodeFloat(dl);
            _volumeEnemy = Decoder.decodeFloat(dl);
            _pitch = Decoder.decodeFloat(dl);
            _is3D = Decoder.decodeBool(dl);
            _minDistance = Decoder.decodeInt(dl);
            _maxDistance = Decoder.decodeInt(dl);
            _preloadNum = Decoder.decodeInt(dl);
        }
    }
}
