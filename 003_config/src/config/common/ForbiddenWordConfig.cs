/*
 * Holds a list of words for one id row. load reads a count, then that many strings, appending them
 * in order. A count of zero leaves the list empty.
 */
using System.Collections.Generic;
using System.Text;

namespace config.common{
    public class ForbiddenWordConfig : IdConf {

        private List<string> _word = new List<string>();

        public ForbiddenWordConfig() {
        }

        public List<string> word {
            get {
                return this._word;
            }
        }

        // Destructor
        ~ForbiddenWordConfig() {
        }

        public override void load(DataLine dl) {
            for (int i = Decoder.decodeInt(dl), j = 0; j < i; j++) {
                _word.Add(Decoder.decodeString(dl));
            }
        }
    }
}
