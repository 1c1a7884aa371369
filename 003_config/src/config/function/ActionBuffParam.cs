/*
 * Pairs a target type with a BuffConfig found by id. load casts a decoded int to ActionTargetType,
 * then looks up the decoded string in TableConfigs. FunctionConfig builds a list of these inline.
 */
using System.Text;

using config.buff;

namespace config.function{
    public class ActionBuffParam {

        private ActionTargetType _buffActionType;
        private BuffConfig _buff;

        public ActionBuffParam() {
        }

        public ActionTargetType buffActionType {
            get {
                return this._buffActionType;
            }
        }

        public BuffConfig buff {
            get {
                return this._buff;
            }
        }

        // Destructor
        ~ActionBuffParam() {
        }

        public void load(DataLine dl) {
            _buffActionType = (ActionTargetType)Decoder.decodeInt(dl);
            _buff = TableConfigs.getConfById<BuffConfig>(Decoder.decodeString(dl));
        }
    }
}
