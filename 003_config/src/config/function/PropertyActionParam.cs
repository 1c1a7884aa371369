/*
 * Describes one property change: a target type, a PropertyChangeType and an optional PropertyArg,
 * all decoded in order by load. Both enums are cast from decoded ints without range checks, and
 * args is null when no inline PropertyArg follows.
 */
using System.Text;

using config.property;

namespace config.function{
    public class PropertyActionParam {

        private ActionTargetType _targetActionType;
        private PropertyChangeType _propertyChangeType;
        private PropertyArg _args;

        public PropertyActionParam() {
        }

        public ActionTargetType targetActionType {
            get {
                return this._targetActionType;
            }
        }

        public PropertyChangeType propertyChangeType {
            get {
                return this._propertyChangeType;
            }
        }

        public PropertyArg args {
            get {
                return this._args;
            }
        }

        // Destructor
        ~PropertyActionParam() {
        }

        public void load(DataLine dl) {
            _targetActionType = (ActionTargetType)Decoder.decodeInt(dl);
            _propertyChangeType = (PropertyChangeType)Decoder.decodeInt(dl);
            // PropertyArg.load reads its own fields from the same DataLine here, before control
            // returns to FunctionConfig's list loop.
            if (Decoder.hasObject(dl)) {
                _args = new PropertyArg();
                _args.load(dl);
            } else {
                _args = null;
            }
        }
    }
}
