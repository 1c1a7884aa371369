/*
 * Describes one function row: a description, a delay, a SearchConfig and a CollisionSetConfig
 * found by id, and two counted lists of inline buff and property actions. load reads the scalars
 * and references first, then the buff list, then the property list. Each list entry is guarded by
 * hasObject, so absent entries become null slots.
 */
using System.Collections.Generic;
using System.Text;

using config.search;
using config.collision;

namespace config.function{
    public class FunctionConfig : IdConf {

        private string _desc;
        private float _delayTime;
        private SearchConfig _searchConfig;
        /// <summary>
        /// Links to CollisionSetConfig, whose CollisionConfig in turn holds FunctionConfig
        /// references, so these tables refer to each other by id.
        /// </summary>
        private CollisionSetConfig _collisionSetConfig;
        private List<ActionBuffParam> _actionBuffParam = new List<ActionBuffParam>();
        private List<PropertyActionParam> _propertyActionParam = new List<PropertyActionParam>();

        public FunctionConfig() {
        }

        public string desc {
            get {
                return this._desc;
            }
        }

        public float delayTime {
            get {
                return this._delayTime;
            }
        }

        public SearchConfig searchConfig {
            get {
                return this._searchConfig;
            }
        }

        public CollisionSetConfig collisionSetConfig {
            get {
                return this._collisionSetConfig;
            }
        }

        public List<ActionBuffParam> actionBuffParam {
            get {
                return this._actionBuffParam;
            }
        }

        public List<PropertyActionParam> propertyActionParam {
            get {
                return this._propertyActionParam;
            }
        }

        // Destructor
        ~FunctionConfig() {
        }

        public override void load(DataLine dl) {
            _desc = Decoder.decodeString(dl);
            _delayTime = Decoder.decodeFloat(dl);
            _searchConfig = TableConfigs.getConfById<SearchConfig>(Decoder.decodeString(dl));
            _collisionSetConfig = TableConfigs.getConfById<CollisionSetConfig>(Decoder.decodeString(dl));
            // The buff list, including the nested ActionBuffParam fields, is fully read before the
            // second count is decoded. For example, counts of 1 and 2 read one buff entry, then
            // the property count, then two property entries.
            for (int i = Decoder.decodeInt(dl), j = 0; j < i; j++) {
                if (Decoder.hasObject(dl)) {
                    ActionBuffParam one = new ActionBuffParam();
                    one.load(dl);
					_actionBuffParam.Add(one);
                }
                else {
                    _actionBuffParam.Add(null);
                }
            }
            for (int k = Decoder.decodeInt(dl), l = 0; l < k; l++) {
                if (Decoder.hasObject(dl)) {
                    PropertyActionParam one = new PropertyActionParam();
                    one.load(dl);
					_propertyActionParam.Add(one);
                }
                else {
                    _propertyActionParam.Add(null);
                }
            }
        }
    }
}
