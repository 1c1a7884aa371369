/*
 * Holds one row of camera settings decoded from a DataLine: two sets of X/Z limits (bounds and
 * controlBounds), an offset, a rotation, touch, tolerance and idle values, a speed and three
 * on/off flags. load fills every field through Decoder in one fixed sequence. The public
 * properties only read the fields back, so the values change only when load runs.
 */
using System.Text;

namespace config.camera{
    /// <summary>
    /// Extends IdConf and overrides its load. Until load runs, every field keeps its C# default of
    /// 0 or false.
    /// </summary>
    public class CameraConfig : IdConf {

        /// <summary>
        /// Stored exactly as decoded. load does not compare a min with its max, so a row whose XMin
        /// is above its XMax is kept as given.
        /// </summary>
        private float _boundsXMin;
        private float _boundsXMax;

        private float _boundsZMin;
        private float _boundsZMax;

        private float _offsetX;
        private float _offsetY;
        private float _offsetZ;

        /// <summary>
        /// Read between the offset block and the tolerance pair. Its position in the row, not its
        /// name, decides which decoded value it receives.
        /// </summary>
        private float _touchMoveSpeed;

        private float _toleranceTime;
        private float _toleranceDegree;

        private float _idleDegree;
        private float _idleTime;
        private float _speed;

        /// <summary>
        /// Three flags read with decodeBool between speed and controlBoundsXMin. Each takes the
        /// next boolean in sequence, so reordering these lines would hand one flag's value to
        /// another.
        /// </summary>
        private bool _state1On;
        private bool _state2On;
        private bool _state3On;

        /// <summary>
        /// A second limit set, separate from _boundsXMin/_boundsXMax. It is decoded after the three
        /// flags, not next to the first set, so the row must keep that placement.
        /// </summary>
        private float _controlBoundsXMin;
        private float _controlBoundsXMax;

        private float _controlBoundsZMin;
        private float _controlBoundsZMax;

        private float _rotationX;
        private float _rotationY;
        private float _rotationZ;

        public CameraConfig() {
        }

        public float boundsXMin {
            get {
                return this._boundsXMin;
            }
        }

        public float boundsXMax {
            get {
                return this._boundsXMax;
            }
        }

        public float boundsZMin {
            get {
                return this._boundsZMin;
            }
        }

        public float boundsZMax {
            get {
                return this._boundsZMax;
            }
        }

        public float offsetX {
            get {
                return this._offsetX;
            }
        }

        public float offsetY {
            get {
                return this._offsetY;
            }
        }

        public float offsetZ {
            get {
                return this._offsetZ;
            }
        }

        public float touchMoveSpeed {
            get {
                return this._touchMoveSpeed;
            }
        }

        public float toleranceTime {
            get {
                return this._toleranceTime;
            }
        }

        public float toleranceDegree {
            get {
                return this._toleranceDegree;
            }
        }

        public float idleDegree {
            get {
                return this._idleDegree;
            }
        }

        public float idleTime {
            get {
                return this._idleTime;
            }
        }

        public float speed {
            get {
                return this._speed;
            }
        }

        public bool state1On {
            get {
                return this._state1On;
            }
        }

        public bool state2On {
            get {
                return this._state2On;
            }
        }

        public bool state3On {
            get {
                return this._state3On;
            }
        }

        public float controlBoundsXMin {
            get {
                return this._controlBoundsXMin;
            }
        }

        public float controlBoundsXMax {
            get {
                return this._controlBoundsXMax;
            }
        }

        public float controlBoundsZMin {
            get {
                return this._controlBoundsZMin;
            }
        }

        public float controlBoundsZMax {
            get {
                return this._controlBoundsZMax;
            }
        }

        public float rotationX {
            get {
                return this._rotationX;
            }
        }

        public float rotationY {
            get {
                return this._rotationY;
            }
        }

        public float rotationZ {
            get {
                return this._rotationZ;
            }
        }

        // Destructor
        ~CameraConfig() {
        }

        /// <summary>
        /// Reads 23 values in a fixed order: 13 floats, then 3 bools, then 7 floats. Each Decoder
        /// call takes the next value from dl, so this order must match the row layout. Adding or
        /// moving one line shifts every later field; for example, swapping the offsetX and offsetY
        /// lines would store each value in the other's field.
        /// </summary>
        public override void load(DataLine dl) {
            _boundsXMin = Decoder.decodeFloat(dl);
            _boundsXMax = Decoder.decodeFloat(dl);
            _boundsZMin = Decoder.decodeFloat(dl);
            _boundsZMax = Decoder.decodeFloat(dl);
            _offsetX = Decoder.decodeFloat(dl);
            _offsetY = Decoder.decodeFloat(dl);
            _offsetZ = Decoder.decodeFloat(dl);
            _touchMoveSpeed = Decoder.decodeFloat(dl);
            _toleranceTime = Decoder.decodeFloat(dl);
            _toleranceDegree = Decoder.decodeFloat(dl);
            _idleDegree = Decoder.decodeFloat(dl);
            _idleTime = Decoder.decodeFloat(dl);
            _speed = Decoder.decodeFloat(dl);
            // The bools sit between two float blocks. Reading one with the wrong decoder would
            // misalign every value after it, through _rotationZ.
            _state1On = Decoder.decodeBool(dl);
            _state2On = Decoder.decodeBool(dl);
            _state3On = Decoder.decodeBool(dl);
            _controlBoundsXMin = Decoder.decodeFloat(dl);
            _controlBoundsXMax = Decoder.decodeFloat(dl);
            _controlBoundsZMin = Decoder.decodeFloat(dl);
            _controlBoundsZMax = Decoder.decodeFloat(dl);
            // The last three values in the row. If the row ends early, these are the fields
            // reached last by the sequence.
            _rotationX = Decoder.decodeFloat(dl);
            _rotationY = Decoder.decodeFloat(dl);
            _rotationZ = Decoder.decodeFloat(dl);
        }
    }
}
