/*
 * Decodes dress rows. DressConfig holds a DressType, a node name and an optional inline DressInfo.
 * DressInfo holds an integer color plus six mesh and texture names split into static, skinned,
 * male and female variants. DressConfig.load reads the type and name, then creates and loads a
 * DressInfo only when hasObject reports one, and sets null otherwise.
 */
using System.Text;

namespace config.item{
    public class DressConfig : IdConf {

        private DressType _dressType;
        private string _nodeName;
        /// <summary>
        /// Null when the row had no inline info, so code reading DressInfo's properties through
        /// this reference has to check for null first.
        /// </summary>
        private DressInfo _dressInfo;

        public DressConfig() {
        }

        public DressType dressType {
            get {
                return this._dressType;
            }
        }

        public string nodeName {
            get {
                return this._nodeName;
            }
        }

        public DressInfo dressInfo {
            get {
                return this._dressInfo;
            }
        }

        // Destructor
        ~DressConfig() {
        }

        public override void load(DataLine dl) {
            _dressType = (DressType)Decoder.decodeInt(dl);
            _nodeName = Decoder.decodeString(dl);
            if (Decoder.hasObject(dl)) {
                _dressInfo = new DressInfo();
                _dressInfo.load(dl);
            } else {
                _dressInfo = null;
            }
        }
    }

    public class DressInfo {

        /// <summary>
        /// A single int kept exactly as decoded. load does not split it or check its range.
        /// </summary>
        private int _color;
        private string _staticMaleMeshName;
        private string _staticFemaleMeshName;
        private string _maleSkinMeshName;
        private string _femaleSkinMeshName;
        private string _maleTexName;
        private string _femaleTexName;

        public DressInfo() {
        }

        public int color {
            get {
                return this._color;
            }
        }

        public string staticMaleMeshName {
            get {
                return this._staticMaleMeshName;
            }
        }

        public string staticFemaleMeshName {
            get {
                return this._staticFemaleMeshName;
            }
        }

        public string maleSkinMeshName {
            get {
                return this._maleSkinMeshName;
            }
        }

        public string femaleSkinMeshName {
            get {
                return this._femaleSkinMeshName;
            }
        }

        public string maleTexName {
            get {
                return this._maleTexName;
            }
        }

        public string femaleTexName {
            get {
                return this._femaleTexName;
            }
        }

        // Destructor
        ~DressInfo() {
        }

        /// <summary>
        /// Seven values in fixed order: the int color, then the static male, static female, male
        /// skin, female skin, male texture and female texture names. Because all six are strings,
        /// swapping any two lines would swap those names without any decode error.
        /// </summary>
        public void load(DataLine dl) {
            _color = Decoder.decodeInt(dl);
            _staticMaleMeshName = Decoder.decodeString(dl);
            _staticFemaleMeshName = Decoder.decodeString(dl);
            _maleSkinMeshName = Decoder.decodeString(dl);
            _femaleSkinMeshName = Decoder.decodeString(dl);
            _maleTexName = Decoder.decodeString(dl);
            _femaleTexName = Decoder.decodeString(dl);
        }
    }
}
