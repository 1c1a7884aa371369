/*
 * Pairs an assetbundle string with a name string, decoded in that order. load is a plain method
 * rather than an IdConf override, so it is called directly on an instance.
 */
using System.Text;

namespace config.common{
    public class ResConfig {

        private string _assetbundle;
        private string _name;

        public ResConfig() {
        }

        public string assetbundle {
            get {
                return this._assetbundle;
            }
        }

        public string name {
            get {
                return this._name;
            }
        }

        // Destructor
        ~ResConfig() {
        }

        public void load(DataLine dl) {
            _assetbundle = Decoder.decodeString(dl);
            _name = Decoder.decodeString(dl);
        }
    }
}
