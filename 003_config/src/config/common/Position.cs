/*
 * Three floats, x, y and z, read from a DataLine in that order. ConfirmPosDir and ParticleConfig
 * create one inline only when their presence check succeeds; otherwise they leave the reference
 * null.
 */
using System.Text;

namespace config.common{
    public class Position {

        private float _x;
        private float _y;
        private float _z;

        public Position() {
        }

        public float x {
            get {
                return this._x;
            }
        }

        public float y {
            get {
                return this._y;
            }
        }

        public float z {
            get {
                return this._z;
            }
        }

        // Destructor
        ~Position() {
        }

        public void load(DataLine dl) {
            _x = Decoder.decodeFloat(dl);
            _y = Decoder.decodeFloat(dl);
            _z = Decoder.decodeFloat(dl);
        }
    }
}
