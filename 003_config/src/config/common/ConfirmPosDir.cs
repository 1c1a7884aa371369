/*
 * Inline settings decoded from a DataLine by the owner's load: a base position type, an optional
 * relative Position, a DirType, two integer angles and a node name. It is not an IdConf and has no
 * id. CollisionConfig creates one only when its presence check succeeds, and load reads the fields
 * in declared order.
 */
using System.Text;

using config.function;

namespace config.common{
    public class ConfirmPosDir {

        private ActionTargetType _basePositionType;
        private Position _relativeEntityPos;
        private DirType _dirType;
        private int _offsetAngles;
        private int _elevationAngle;
        private string _initPosNode;

        public ConfirmPosDir() {
        }

        public ActionTargetType basePositionType {
            get {
                return this._basePositionType;
            }
        }

        public Position relativeEntityPos {
            get {
                return this._relativeEntityPos;
            }
        }

        public DirType dirType {
            get {
                return this._dirType;
            }
        }

        public int offsetAngles {
            get {
                return this._offsetAngles;
            }
        }

        public int elevationAngle {
            get {
                return this._elevationAngle;
            }
        }

        public string initPosNode {
            get {
                return this._initPosNode;
            }
        }

        // Destructor
        ~ConfirmPosDir() {
        }

        public void load(DataLine dl) {
            _basePositionType = (ActionTargetType)Decoder.decodeInt(dl);
            // relativeEntityPos is null when no inline Position follows. Otherwise Position.load
            // reads three floats before dirType is decoded, so the branch decides where dirType
            // sits in the row.
            if (Decoder.hasObject(dl)) {
                _relativeEntityPos = new Position();
                _relativeEntityPos.load(dl);
            } else {
                _relativeEntityPos = null;
            }
            _dirType = (DirType)Decoder.decodeInt(dl);
            _offsetAngles = Decoder.decodeInt(dl);
            _elevationAngle = Decoder.decodeInt(dl);
            _initPosNode = Decoder.decodeString(dl);
        }
    }
}
