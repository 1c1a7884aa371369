/*
 * Describes collision objects and their grouping, each decoded from a DataLine. CollisionConfig
 * extends EntityConfig: it reads the base fields first, then its own scalars, effect references,
 * an optional position/direction block, an optional region and four function references. Particle,
 * function and audio entries are stored as the objects TableConfigs returns for decoded id
 * strings. ConfirmPosDir and RegionInfo are inline objects created only when a presence check
 * succeeds. CollisionSetConfig adds a count, a set type with a counted float list, and a
 * CollisionConfig found by id.
 */
using System.Collections.Generic;
using System.Text;

using config.actor;
using config.common;
using config.function;
using config.effect;
using config.search;

namespace config.collision{
    /// <summary>
    /// The properties only return fields, so every value is fixed by load. Loaded data links tables
    /// together: the FunctionConfig entries here can refer to a CollisionSetConfig, which in turn
    /// refers to a CollisionConfig by id.
    /// </summary>
    public class CollisionConfig : EntityConfig {

        private ActionTargetType _actionTargetType;
        private float _maxMoveDistance;
        /// <summary>
        /// Decoded as an int, unlike the float speed and lastTime. The row must hold an integer at
        /// this position, or every later read is misaligned.
        /// </summary>
        private int _intervalTimeWhenCollide;
        private ParticleConfig _collisionEffect;
        private ParticleConfig _hitBiologicalEffect;
        private ParticleConfig _hitAbioticEffect;
        private ParticleConfig _maxDistanceEffect;
        private float _speed;
        /// <summary>
        /// Null when the row carries no inline ConfirmPosDir, so code reading this property has to
        /// handle null.
        /// </summary>
        private ConfirmPosDir _confirmPosDir;
        private bool _destroyWhenHit;
        private SearchType _searchType;
        /// <summary>
        /// Null when no inline RegionInfo follows searchType. Otherwise it holds all five size
        /// values, whatever the shape type.
        /// </summary>
        private RegionInfo _collisionRegionInfo;
        private FunctionConfig _enterFunction;
        private FunctionConfig _intervalFunction;
        private FunctionConfig _leaveFunction;
        private FunctionConfig _maxDistanceFunction;
        private bool _affectByPhysics;
        private bool _affectSrcEntity;
        private AudioConfig _destroyAudio;
        private float _lastTime;

        public CollisionConfig() {
        }

        public ActionTargetType actionTargetType {
            get {
                return this._actionTargetType;
            }
        }

        public float maxMoveDistance {
            get {
                return this._maxMoveDistance;
            }
        }

        public int intervalTimeWhenCollide {
            get {
                return this._intervalTimeWhenCollide;
            }
        }

        public ParticleConfig collisionEffect {
            get {
                return this._collisionEffect;
            }
        }

        public ParticleConfig hitBiologicalEffect {
            get {
                return this._hitBiologicalEffect;
            }
        }

        public ParticleConfig hitAbioticEffect {
            get {
                return this._hitAbioticEffect;
            }
        }

        public ParticleConfig maxDistanceEffect {
            get {
                return this._maxDistanceEffect;
            }
        }

        public float speed {
            get {
                return this._speed;
            }
        }

        public ConfirmPosDir confirmPosDir {
            get {
                return this._confirmPosDir;
            }
        }

        public bool destroyWhenHit {
            get {
                return this._destroyWhenHit;
            }
        }

        public SearchType searchType {
            get {
                return this._searchType;
            }
        }

        public RegionInfo collisionRegionInfo {
            get {
                return this._collisionRegionInfo;
            }
        }

        public FunctionConfig enterFunction {
            get {
                return this._enterFunction;
            }
        }

        public FunctionConfig intervalFunction {
            get {
                return this._intervalFunction;
            }
        }

        public FunctionConfig leaveFunction {
            get {
                return this._leaveFunction;
            }
        }

        public FunctionConfig maxDistanceFunction {
            get {
                return this._maxDistanceFunction;
            }
        }

        public bool affectByPhysics {
            get {
                return this._affectByPhysics;
            }
        }

        public bool affectSrcEntity {
            get {
                return this._affectSrcEntity;
            }
        }

        public AudioConfig destroyAudio {
            get {
                return this._destroyAudio;
            }
        }

        public float lastTime {
            get {
                return this._lastTime;
            }
        }

        // Destructor
        ~CollisionConfig() {
        }

        public override void load(DataLine dl) {
            // base.load must run first because the EntityConfig fields come before these in the
            // row. Moving or dropping this call would shift every value read below.
            base.load(dl);
            // A C# enum cast does not check range, so a decoded int with no named ActionTargetType
            // member is kept as that number.
            _actionTargetType = (ActionTargetType)Decoder.decodeInt(dl);
            _maxMoveDistance = Decoder.decodeFloat(dl);
            _intervalTimeWhenCollide = Decoder.decodeInt(dl);
            // Each effect is a string id passed to TableConfigs.getConfById<ParticleConfig>. The
            // returned object is stored directly in the field. The four effect ids are read back
            // to back, in the order collision, biological, abiotic, max distance.
            _collisionEffect = TableConfigs.getConfById<ParticleConfig>(Decoder.decodeString(dl));
            _hitBiologicalEffect = TableConfigs.getConfById<ParticleConfig>(Decoder.decodeString(dl));
            _hitAbioticEffect = TableConfigs.getConfById<ParticleConfig>(Decoder.decodeString(dl));
            _maxDistanceEffect = TableConfigs.getConfById<ParticleConfig>(Decoder.decodeString(dl));
            _speed = Decoder.decodeFloat(dl);
            // hasObject decides whether an inline ConfirmPosDir follows. If so, a new instance
            // reads its own fields from dl here. If not, the field is set to null and the next
            // value read is destroyWhenHit.
            if (Decoder.hasObject(dl)) {
                _confirmPosDir = new ConfirmPosDir();
                _confirmPosDir.load(dl);
            } else {
                _confirmPosDir = null;
            }
            _destroyWhenHit = Decoder.decodeBool(dl);
            _searchType = (SearchType)Decoder.decodeInt(dl);
            // Same presence pattern as for ConfirmPosDir. RegionInfo.load reads one int, four
            // floats and one int before the enter function id is decoded.
            if (Decoder.hasObject(dl)) {
                _collisionRegionInfo = new RegionInfo();
                _collisionRegionInfo.load(dl);
            } else {
                _collisionRegionInfo = null;
            }
            // The four function references are looked up by id in the order enter, interval,
            // leave, max distance. Swapping two lines would swap which FunctionConfig each
            // property returns.
            _enterFunction = TableConfigs.getConfById<FunctionConfig>(Decoder.decodeString(dl));
            _intervalFunction = TableConfigs.getConfById<FunctionConfig>(Decoder.decodeString(dl));
            _leaveFunction = TableConfigs.getConfById<FunctionConfig>(Decoder.decodeString(dl));
            _maxDistanceFunction = TableConfigs.getConfById<FunctionConfig>(Decoder.decodeString(dl));
            _affectByPhysics = Decoder.decodeBool(dl);
            _affectSrcEntity = Decoder.decodeBool(dl);
            _destroyAudio = TableConfigs.getConfById<AudioConfig>(Decoder.decodeString(dl));
            // The final value of the row after the audio id. The reads above must be in sync for
            // this float to be correct.
            _lastTime = Decoder.decodeFloat(dl);
        }
    }

    /// <summary>
    /// Pairs a count and a CollisionSetType with a counted float list and one CollisionConfig found
    /// by id. It is an IdConf, so FunctionConfig can reference it by id.
    /// </summary>
    public class CollisionSetConfig : IdConf {

        private int _count;
        private CollisionSetType _type;
        /// <summary>
        /// Created empty at construction and only appended to by load. Its length equals the count
        /// decoded from the row.
        /// </summary>
        private List<float> _typeParams = new List<float>();
        private CollisionConfig _collisionConfig;

        public CollisionSetConfig() {
        }

        public int count {
            get {
                return this._count;
            }
        }

        public CollisionSetType type {
            get {
                return this._type;
            }
        }

        public List<float> typeParams {
            get {
                return this._typeParams;
            }
        }

        public CollisionConfig collisionConfig {
            get {
                return this._collisionConfig;
            }
        }

        // Destructor
        ~CollisionSetConfig() {
        }

        public override void load(DataLine dl) {
            _count = Decoder.decodeInt(dl);
            _type = (CollisionSetType)Decoder.decodeInt(dl);
            // The count is decoded once into i before the loop, and j counts up to it. A count of
            // 3 reads three floats, and a count of 0 or less reads none. Values are appended, so
            // loading the same instance twice would leave both sets in the list.
            for (int i = Decoder.decodeInt(dl), j = 0; j < i; j++) {
                _typeParams.Add(Decoder.decodeFloat(dl));
            }
            // Read after the float list, so a wrong count above would make this id come from the
            // wrong position.
            _collisionConfig = TableConfigs.getConfById<CollisionConfig>(Decoder.decodeString(dl));
        }
    }

    /// <summary>
    /// Not an IdConf. It is created only inline by CollisionConfig.load after its presence check,
    /// and it has no id of its own.
    /// </summary>
    public class RegionInfo {

        private RegionShapeType _regionShapeType;
        private float _sphereRadius;
        private float _rectangleLength;
        private float _rectangleWidth;
        private float _sectorRadius;
        /// <summary>
        /// An int, unlike the float radii and lengths, so the row must hold an integer in this last
        /// position.
        /// </summary>
        private int _sectorAngle;

        public RegionInfo() {
        }

        public RegionShapeType regionShapeType {
            get {
                return this._regionShapeType;
            }
        }

        public float sphereRadius {
            get {
                return this._sphereRadius;
            }
        }

        public float rectangleLength {
            get {
                return this._rectangleLength;
            }
        }

        public float rectangleWidth {
            get {
                return this._rectangleWidth;
            }
        }

        public float sectorRadius {
            get {
                return this._sectorRadius;
            }
        }

        public int sectorAngle {
            get {
                return this._sectorAngle;
            }
        }

        // Destructor
        ~RegionInfo() {
        }

        /// <summary>
        /// Reads every size field regardless of regionShapeType. The row therefore carries all five
        /// size values even when the shape type is sphere, rectangle or sector.
        /// </summary>
        public void load(DataLine dl) {
            _regionShapeType = (RegionShapeType)Decoder.decodeInt(dl);
            _sphereRadius = Decoder.decodeFloat(dl);
            _rectangleLength = Decoder.decodeFloat(dl);
            _rectangleWidth = Decoder.decodeFloat(dl);
            _sectorRadius = Decoder.decodeFloat(dl);
            _sectorAngle = Decoder.decodeInt(dl);
        }
    }
}
