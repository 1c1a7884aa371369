/*
 * Adds server-side position and facing fields to the logic object. It pushes Position and
 * FaceForward to the view component as Unity vectors whenever they are set. Forward is passed
 * through without touching the view. The view component is cached at Init and looked up on demand
 * if it is accessed earlier.
 */
using static Define;
using UnityEngine;

namespace Cool
{
    public class CLogicGameObj : LogicGameObj
    {
        private LogicGameObjViewComp m_ViewComp;

        public CLogicGameObj(Cool.Share.Define.OBJ_TYPE type)
            : base(type)
        {
        }

        public virtual Cool.CoolMath.Vector3 ServerPosition { get; set; }
        public virtual Cool.CoolMath.Vector3 ServerForward { get; set; }
        public virtual Cool.CoolMath.Vector3 ServerFaceForward { get; set; }

        public override Cool.CoolMath.Vector3 Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                base.Position = value;
                // Until the view component exists, only the logic position is stored.
                if (LogicGOViewComp != null)
                    LogicGOViewComp.Position = value.ToUVector3();
            }
        }

        public override Cool.CoolMath.Vector3 Forward
        {
            get
            {
                return base.Forward;
            }
            set
            {
                base.Forward = value;
            }
        }

        public override Cool.CoolMath.Vector3 FaceForward
        {
            get
            {
                return base.FaceForward;
            }
            set
            {
                base.FaceForward = value;
                if (LogicGOViewComp != null)
                    LogicGOViewComp.Forward = value.ToUVector3();
            }
        }

        public override void Init()
        {
            base.Init();
            m_ViewComp = GetComp<LogicGameObjViewComp>();
        }

        /// <summary>
        /// While GetComp returns null, each access repeats the lookup.
        /// </summary>
        public LogicGameObjViewComp LogicGOViewComp
        {
            get
            {
                if (m_ViewComp == null)
                    m_ViewComp = GetComp<LogicGameObjViewComp>();
                return m_ViewComp;
            }
        }
    }
}
