/*
 * Maps an id row to a description string and an integer value, read in that order. Its layout
 * matches CommonInfoConfig, but it is a separate IdConf type.
 */
using System.Text;

namespace config.common{
    public class ServerNeedInfo : IdConf {

        private string _desc;
        private int _value;

        public ServerNeedInfo() {
        }

        public string desc {
            get {
                return this._desc;
            }
        }

        public int value {
            get {
                return this._value;
            }
        }

        // Destructor
        ~ServerNeedInfo() {
        }

        public override void load(DataLine dl) {
            _desc = Decoder.decodeString(dl);
            _value = Decoder.decodeInt(dl);
        }
    }
}
