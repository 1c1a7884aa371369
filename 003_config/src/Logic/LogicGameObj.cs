/*
 * Models a game object that has a position and two normalized direction vectors, and can broadcast
 * its transform to its scene. Each setter stores the new value first and raises its change event
 * only when the value differs from the old one; Position also reports to the current scene.
 * OnEnterScene and OnLeaveScene set the scene reference and the leave flag, and that flag gates
 * Breath, so an object that has left stops ticking. LogicGameObjComp gives components a typed view
 * of the object that owns them, with equality keyed on runtime type plus CompType.
 */
using System;
using System.Collections.Generic;
using Cool.Share.Protocol;
using Cool.Share.Define;
using Cool.CoolMath;
using Cool.Share;

namespace Cool
{

	public class LogicGameObj : GameObj ,IFastIndexObject
    {
        uint m_uObjID; //unit id
        OBJ_TYPE m_eObjType; //object type
        /// <summary>
        /// Set by OnEnterScene and cleared to null by OnLeaveScene; while it is null, position
        /// changes and SetTransformWithBroadcast reach no scene.
        /// </summary>
        AbstractScene m_Scene;
        /// <summary>
        /// True after OnLeaveScene and until the next OnEnterScene; while it is true, Breath skips
        /// the base tick.
        /// </summary>
        bool m_bHasLeaveScene;

        Vector3 m_Position;
        Vector3 m_FaceForward = Vector3.forward;
        Vector3 m_Forward = Vector3.forward;

        public event Action<Vector3, Vector3> OnPositionChanged;
        public event Action<Vector3, Vector3> OnForwardChanged;
        public event Action<Vector3, Vector3> OnFaceForwardChanged;

        public LogicGameObj(){}

        public LogicGameObj( OBJ_TYPE type)
        {
            m_eObjType = type;
        }

        public bool HasLeaveScene
        {
            get { return m_bHasLeaveScene; }
            set { m_bHasLeaveScene = value; }
        }
 
        public virtual Vector3 Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                // The field is updated before the comparison, so event handlers and the scene
                // already read the new Position when they are called.
                var old = m_Position;
                m_Position = value;
                // Assigning an equal vector does nothing visible: neither the event nor the scene
                // hears of it.
                if (old != value)
                {
                    //触发位置变化
                    if (OnPositionChanged != null)
                    {
                        OnPositionChanged(old, value);  
                    }

                    //通知场景
                    if(m_Scene!=null)
                    {
                        m_Scene.PositionChanged(this, old, value);
                    }
                }
            }
        }

        public virtual Vector3 FaceForward
        {
            get
            {
                return m_FaceForward;
            }
            set
            {
                Vector3 old = m_FaceForward;
                m_FaceForward = value;
                // Normalizing before the comparison means only a change of direction counts. With
                // (0,0,1) stored, assigning (0,0,5) normalizes back to (0,0,1) and raises no
                // event.
                m_FaceForward.Normalize();
                if (old != m_FaceForward && OnFaceForwardChanged != null)
                {
                    OnFaceForwardChanged(old, m_FaceForward);
                }
            }
        }

        public virtual Vector3 Forward
        {
            get
            {
                return m_Forward;
            }
            set
            {
                Vector3 old = m_Forward;
                m_Forward = value;
                // Same normalize-then-compare rule as FaceForward; unlike Position, direction
                // changes are not reported to the scene.
                m_Forward.Normalize();
                if (old != m_Forward && OnForwardChanged != null)
                {
                    OnForwardChanged(old, m_Forward);
                }
            }
        }

        public OBJ_TYPE eObjType
        {
            get
            {
                return m_eObjType;
            }
        }

        public uint ObjID
        {
            get
            {
                return m_uObjID;
            }
            set
            {
                m_uObjID = value;
            }
        }
 
        public AbstractScene Scene
        {
            get
            {
                return m_Scene;
            }
            set
            {
                m_Scene = value;
            }
        }

        public T GetScene<T>() where T : AbstractScene
        {
            // Returns null both when there is no scene and when the scene is not a T.
            return m_Scene as T;
        }

        public virtual List<LogicGameObj> GetObjs(OBJ_TYPE eObjType)
        {
            // The base returns a new empty list on each call; the method is virtual so derived
            // types can return real results.
            return new List<LogicGameObj>();
        }

        public override void Breath(int nElapse)
        {
            // An object whose leave flag is set skips the base tick entirely; OnEnterScene resets
            // the flag.
            if (!m_bHasLeaveScene)
            {
				base.Breath (nElapse);
            }
        }
  
        public virtual void OnEnterScene(AbstractScene scene)
		{
            // State is set before FireMsg so any handler of the message already sees the new
            // scene.
            m_bHasLeaveScene = false;
			m_Scene = scene;
            this.FireMsg(this, "OnEnterScene");
		}

        public virtual void OnLeaveScene()
		{
            // The scene is cleared before the message fires, so handlers see Scene as null.
            m_bHasLeaveScene = true;
			m_Scene = null;
			this.FireMsg(this, "OnLeaveScene");
		}

        public virtual void Send(object msg)
        {
        }

        public virtual void SendMulti(List<object> msgs)
        {
            // Hands each message to Send in list order; the base Send does nothing, so this has an
            // effect only when Send is overridden.
            for (int i = 0; i < msgs.Count; ++i)
            {
                this.Send(msgs[i]);
            }
        }

		public virtual object GetInitDataToOther()
		{
			return null;
		}

        public virtual List<object> GetInitDataToOther_AfterClientEnterScene()
        {
            return null;
        }

        public void SetTransformWithBroadcast(Vector3? pos, Vector3? forward = null, Vector3? faceForward = null)
        {
            var msg = new F2C_LogicGameObjPosAndFace();
            // Each non-null argument goes through its property setter, so change events and the
            // scene's PositionChanged fire just as for a direct assignment.
            if(pos != null)
            {
                this.Position = pos.Value;
            }

            if (faceForward != null)
            {
                this.FaceForward = faceForward.Value;
            }

            if (forward != null)
            {
                this.Forward = forward.Value;
            }

            // The message always carries all three current values, so arguments left null are sent
            // with their existing values; passing only a position, for example, still broadcasts
            // the unchanged Forward and FaceForward.
            msg.uObjID = this.ObjID;
            msg.position = this.Position.ToCoolVector3();
            msg.forward = this.Forward.ToCoolVector3();
            msg.faceForward = this.FaceForward.ToCoolVector3();
            // Without a scene the setters above still apply, but nothing is broadcast.
            if (this.m_Scene != null)
                this.m_Scene.Broadcast(this, msg, true, true);
        }
		
		public override String ToString()
		{
			String sTemp = ", ObjType: " + m_eObjType.ToString() + ", ObjID: " + m_uObjID.ToString();
			if(null != m_Scene)
			{
				sTemp += ", Scene: " + m_Scene.ToString();
			}
            else
            {
                sTemp += ", Scene: null";
            }
			return sTemp;
		}
	}

    /// <summary>
    /// 组件基类，多数组件请继承对应的so类，请参考使用( 如AISo )
    /// CompBase中的Master，在组件基类中已转化为具体的GO，统一用命名为LogicGO，以示区分
    /// </summary>
    public abstract class LogicGameObjComp : CompBase
    {
        /// <summary>
        /// Casts Master on every access; a Master that is not a LogicGameObj throws
        /// InvalidCastException.
        /// </summary>
        public LogicGameObj LogicGO { get { return (LogicGameObj)Master; } }

        public AbstractScene Scene { get { return LogicGO.Scene; } }

        public T GetScene<T>() where T : AbstractScene
        {
            return LogicGO.Scene as T;
        }

        public abstract COMPONENT_TYPE CompType();

        public virtual void OnEnterScene() { }
        public virtual void OnLeaveScene() { }
        public virtual void OnOnline() { }
        public virtual void OnOffline() { }
        public virtual void OnRemoveFromServer() { }

        #region 重写 为了保证List的判断一致性
        /// <summary>
        /// Two components are equal when they have the same runtime type and the same CompType, so
        /// List.Contains and Remove match components by kind rather than by instance.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            LogicGameObjComp t = (LogicGameObjComp)obj;
            return this.CompType() == t.CompType();
        }

        public override int GetHashCode()
        {
            // The hash is the CompType value as an integer; this is consistent with Equals, since
            // equal components share a CompType.
            return Convert.ToInt32(this.CompType());
        }


        #endregion
    }

}
