/*
 * Simulates an object's horizontal movement on the navmesh and eases its displayed position and
 * directions toward that simulation. The local fighter predicts its own path: SimulateMove and a
 * once-a-second refresh build one or two waypoints with navmesh raycasts and send them to the
 * fight server. Other fighters receive such waypoint lists through RecvMovePosList. In both cases
 * each Breath advances m_ServerPosition along m_aWayPoints and stops at the last point. LerpPos,
 * LerpForward and LerpFaceForward then move the visible LogicGO values a fixed fraction toward the
 * server-side ones.
 */
using System.Collections.Generic;
using Cool.Share;
using Cool.Share.Protocol;
using UnityEngine;
using UnityEngine.AI;
using config.property;
using Random = UnityEngine.Random;

namespace Cool
{
    public class WalkComp : LogicGameObjComp
    {		
		public event System.Action OnMoveStartEvent;

		public event System.Action OnMoveStopEvent;
        
        /// <summary>
        /// Fraction of the remaining gap closed per Breath call, not per second.
        /// </summary>
        public const float ForwardLerpSmooth = 0.3f;
        public const float FaceForwardLerpSmooth = 0.3f;
        public const float PositionLerpSmooth = 0.3f;
        		
		/// <summary>
		/// Angle thresholds are in degrees, as returned by Vector3.Angle; ArriveValue is a distance
		/// in world units.
		/// </summary>
		public const float ArriveAngle = 0.01f;

        public const float ArriveFaceAngle = 0.01f;        
		
		public const float ArriveValue = 0.01f;
				
		public const float BearMaxDist = 5;

        private LogicGameObjViewComp m_ViewComp;

		/// <summary>
		/// These flags let the easing methods stop once the displayed value matches its target;
		/// setting the matching server value clears them again.
		/// </summary>
		protected bool bIsArriveServerPosition = true;

        protected bool bIsArriveServerForward = true;

        protected bool bIsArriveServerFaceForward = true;

        private GfxPropertyComp m_PropertyComp;
        
        private MoveFixedUpdate m_MoveFixedUpdate = new MoveFixedUpdate();

        private CMapDataComp m_MapComp;

        private bool m_bIsMoving;
        public bool bIsMoving
        {
            get { return m_bIsMoving; }
            set { m_bIsMoving = value; }
        }
		public bool bIsChangeFaceForward;
		
		private UnityEngine.Vector2 m_ServerPosition;
        public UnityEngine.Vector2 ServerPosition
        {
            get
            {
                return m_ServerPosition;
            }

            set
            {
                m_ServerPosition = value;
            }
        }
		
		private UnityEngine.Vector2 m_ServerForward;
        public UnityEngine.Vector2 ServerForward
		{
            get
            {
                return m_ServerForward;
            }

            set
            {
                // The stored forward is normalized, while the euler angles are computed from the
                // raw value.
                m_ServerForward = value.normalized;
                m_ServerEulerAngle = GameUtil.DirVectorToEulerAngles(value);

                bIsArriveServerForward = false;
            }
        }

        private Vector2 m_MoveForward;

        private UnityEngine.Vector3 m_ServerFaceForward = UnityEngine.Vector3.forward;
        public UnityEngine.Vector3 ServerFaceForward
        {
            get { return m_ServerFaceForward; }
            set
            {
                m_ServerFaceForward = value;
                bIsArriveServerFaceForward = false;
            }
        }
		
		private Vector3 m_ServerEulerAngle;
        public Vector3 ServerEulerAngle
        {
            get
            {
                return m_ServerEulerAngle;
            }
        }

        private float m_fMoveSpeed;
        public float MoveSpeed
        {
            get
            {
                // Reads the current Move value from the property component, so the speed follows
                // that property.
                return ServerMoveSpeed;
            }
            set
            {
                m_fMoveSpeed = value;
            }
        }

        public float ServerMoveSpeed
        {
            get { return m_PropertyComp.GetPropertyCurValue(PropertyType.Move); }
        }

        private Transform m_TranServerCurrPos;
        public Transform ServerCurrPos
        {
            get
            {
                // The first read creates a cube primitive in the scene and caches its transform.
                if (m_TranServerCurrPos == null)
                {
                    GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    m_TranServerCurrPos = cube.transform;
                }
                return m_TranServerCurrPos;
            }
        }

        public override Cool.Share.COMPONENT_TYPE CompType()
        {
            return Cool.Share.COMPONENT_TYPE.LOGIC_MISC;
        }

        public override void AfterInit()
        {
            base.AfterInit();
            m_ViewComp = GetComp<LogicGameObjViewComp>();
            m_PropertyComp = GetComp<GfxPropertyComp>();
        }

        public void AfterLoad()
        {
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();

            // RecvMovePosList needs the map component to re-place positions that have drifted far.
            m_MapComp = Scene.GetComp<CMapDataComp>();
            if (DebugParams.Inst.EnableDebugMove)
            {
                m_CountMovePosListTimer.Reset();
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Removes the proxy only if the fixed update manager holds it.
            if (m_MoveFixedUpdate.IsInUpdateProxyMgr)
            {
                Main.Inst.FixedUpdateProxyMgr.RemoveUpdateProxy(m_MoveFixedUpdate.ID);
                m_MoveFixedUpdate = null;
                
            }
        }

        public UnityEngine.Vector3 Position
        {
            get
            {
                return LogicGO.Position.ToUVector3();
            }
            set
            {
                LogicGO.Position = value.ToCoolMathVector3();
            }
        }      

        public UnityEngine.Vector2 PositionXZ
        {
            get
            {
                return LogicGO.Position.ToUVector2XZ();
            }
            set
            {
                // Writes only x and z, since Vector2.y maps to z, and keeps the current height.
                var v3 = LogicGO.Position;
                v3.x = value.x;
                v3.z = value.y;
                LogicGO.Position = v3;
            }
        }

        public UnityEngine.Vector3 Forward
        {
            get
            {
                return LogicGO.Forward.ToUVector3();
            }

            set
            {
                LogicGO.Forward = value.ToCoolMathVector3();                
            }
        }

        public UnityEngine.Vector3 FaceForward
        {
            get
            {
                return LogicGO.FaceForward.ToUVector3();
            }

            set
            {
                LogicGO.FaceForward = value.ToCoolMathVector3();
            }
        }

		public UnityEngine.Vector3 EulerAngles
        {
            get
            {
                return GameUtil.DirVectorToEulerAngles(Forward); 
            }
        }
		
		public UnityEngine.Vector3 FaceEulerAngles
        {
            get
            {
                return GameUtil.DirVectorToEulerAngles(FaceForward); 
            }
        }

        public override void Breath(int nElapseMS)
        {
            // Order matters: the simulation moves the server-side position first, then the
            // displayed values are eased toward it in the same tick.
            if (IsSelf)            
            {
                SimulateWalkForSelf(nElapseMS);
            }
            else 
            {
                SimulateWalkForOther(nElapseMS);
            }

            LerpPos();

            LerpForward();

            LerpFaceForward();
        }

        float m_fStartMoveTime;
        float m_fStartCheckTurnaroundTime;
        private float m_fLeftDistToNextWayPoint;

        public const float CLOSE_TO_BLOCK_SPACE = 0.1f;

        void SimulateWalkForSelf(int nElapseMS)
        {
            //simular is too complex, recalulate way every second
            if (bIsMoving)
            {
                // The plan covers about two seconds of travel and is rebuilt from the simulated
                // position after one second, so with no block it is replaced before its end is
                // reached.
                if (Time.time - m_fStartMoveTime > 1f)
                {
                    m_fStartCheckTurnaroundTime = Time.time;
                    m_fStartMoveTime = Time.time;
                    m_nNextWayPointIndex = -1;
                    GenPosList();
                    if (m_aWayPoints.Count > 0)
                    {
                        m_fLeftDistToNextWayPoint = (ServerPosition - m_aWayPoints[0]).magnitude;
                    }
                    
                    sendPosList();
                }
                // otherwise, if hit block in direction, recalulate way, 
                else if (Time.time - m_fStartCheckTurnaroundTime > CLOSE_TO_BLOCK_SPACE && !Util.DoubleIsZero(Vector2.Dot(m_MoveForward, m_ServerForward) - 1f))
                {
                    // This branch runs when at least 0.1 s has passed since the last check and the
                    // segment direction m_MoveForward differs from the requested m_ServerForward,
                    // as after GenPosList slid along a block.
                    m_fStartCheckTurnaroundTime = Time.time;
                    m_fStartMoveTime = Time.time;

                    NavMeshHit navMeshHitInfo;
                    var serverForward = m_ServerForward.AsVector3XZ().normalized;
                    var fromPos = m_ServerPosition.AsVector3XZ(Position.y);
                    // Casts from 0.2 behind to 1 unit ahead along the requested direction. A miss,
                    // or a hit more than 0.5 away, means the way ahead is open, so the path is
                    // rebuilt and sent.
                    bool bIsHit = UnityEngine.AI.NavMesh.Raycast(fromPos + serverForward * -0.2f, fromPos + serverForward * 1, out navMeshHitInfo, NavMesh.AllAreas);

                    if (DebugParams.Inst.EnableDebugMove)
                    {
                        Global.Log.Debug("check turnarround, isHit {0}, hit dist {1} in server forward dir", bIsHit, navMeshHitInfo.distance);
                    }

                    if (!bIsHit || navMeshHitInfo.distance > 0.5f)
                    {
                        m_nNextWayPointIndex = -1;
                        GenPosList();
                        if (m_aWayPoints.Count > 0)
                        {
                            m_fLeftDistToNextWayPoint = (ServerPosition - m_aWayPoints[0]).magnitude;
                        }

                        sendPosList();
                    }

                }

                // Advances the simulated position along the current or freshly built waypoints.
                SimulateWalkForOther(nElapseMS);	              
            }				
        }

        bool IsSelf
        {
            get
            {
                // The local fighter predicts and sends its own path; every other object only
                // follows received waypoints.
                return Master == Helper.LocalFighter;
            }
        }

        void SimulateWalkForOther(int nElapseMS)
        {
            if (m_bIsMoving)
            {
                // -1 marks a fresh list, and every caller has already set
                // m_fLeftDistToNextWayPoint to the distance to waypoint 0. With an empty list the
                // object stays moving but in place until new waypoints arrive.
                if (m_nNextWayPointIndex == -1)
                {
                    if (m_aWayPoints.Count <= 0)
                        return;

                    m_nNextWayPointIndex = 0;
                    m_MoveForward = (m_aWayPoints[m_nNextWayPointIndex] - m_ServerPosition).normalized;
                }

                // Distance for this tick: speed 5 over 40 ms gives 0.2 units.
                float fMoveDist = MoveSpeed * nElapseMS * 0.001f;

                while (m_nNextWayPointIndex < m_aWayPoints.Count)
                {
                    // Consumes whole segments while the step reaches their end. With 0.15 left and
                    // a 0.2 step, the position snaps to the waypoint and the remaining 0.05
                    // continues along the next segment.
                    if (fMoveDist >= m_fLeftDistToNextWayPoint)
                    {
                        fMoveDist -= m_fLeftDistToNextWayPoint;
                        m_ServerPosition = m_aWayPoints[m_nNextWayPointIndex];
                        m_nNextWayPointIndex++;
                        if (m_nNextWayPointIndex < m_aWayPoints.Count)
                        {
                            m_MoveForward = (m_aWayPoints[m_nNextWayPointIndex] - m_ServerPosition).normalized;
                            m_fLeftDistToNextWayPoint = (ServerPosition - m_aWayPoints[m_nNextWayPointIndex]).magnitude;
                        }
                        else
                        {
                            m_fLeftDistToNextWayPoint = 0;
                        }
                    }
                    else
                    {
                        m_fLeftDistToNextWayPoint -= fMoveDist;
                        m_ServerPosition += m_MoveForward * fMoveDist;
                        break;
                    }
                }
                // An index equal to the count means the last waypoint was reached.
                if (m_nNextWayPointIndex == m_aWayPoints.Count)
                {
                    StopMove();
                }
            }
        }
        
        protected virtual void LerpPos()
        {
            var currentPos = PositionXZ;
            // Snaps within 0.01; otherwise it closes 30% per call, so a gap of 1.0 becomes 0.7,
            // then 0.49.
            float dist = Vector2.Distance(currentPos, m_ServerPosition);
            if (dist <= ArriveValue)
            {
                PositionXZ = m_ServerPosition;
            }
            else
            {
                PositionXZ = UnityEngine.Vector2.Lerp(currentPos, ServerPosition, PositionLerpSmooth);
            }
        }

        protected virtual void LerpForward()
        {
            if (!bIsArriveServerForward)
            {
                var serverForward = GameUtil.AsVector3XZ(ServerForward);
                float Angle = UnityEngine.Vector3.Angle(Forward, serverForward);
                if (Angle <= ArriveAngle)
                {
                    bIsArriveServerForward = true;
                    Forward = serverForward;
                }
                else
                {
                    Forward = UnityEngine.Vector3.Slerp(Forward, serverForward, ForwardLerpSmooth);
                }
            }
        }

        protected virtual void LerpFaceForward()
        {
            if (!bIsArriveServerFaceForward)
            {
                float fAngle = UnityEngine.Vector3.Angle(FaceForward, ServerFaceForward);
                if (fAngle <= ArriveFaceAngle)
                {
                    bIsArriveServerFaceForward = true;
                    FaceForward = ServerFaceForward;
                }
                else
                {
                    FaceForward = UnityEngine.Vector3.Slerp(FaceForward, ServerFaceForward, FaceForwardLerpSmooth);
                }
            }
        }      

        public void StartMove()
        {
            bIsMoving = true;
            OnMoveStart();
        }

        public void StopMove()
        {
            MoveSpeed = 0;
            bIsMoving = false;
            // Once movement ends, the body turns to where the model faces.
            Forward = FaceForward;
            OnMoveStop();
        }

        public virtual void OnMoveStart()
        {
            if (OnMoveStartEvent != null)
                OnMoveStartEvent();
        }

        public virtual void OnMoveStop()
        {
            if (OnMoveStopEvent != null)
                OnMoveStopEvent();
            if (DebugParams.Inst.EnableDebugMove)
            {
                Global.Log.Debug("on stop move, is self {0}", IsSelf);
            }            
        }

        //非注入改变相对位置的时候同步位置
        public void SyncWithServerPositionImmediately()
        {
            // Skips easing: the displayed XZ jumps to the simulated position, and the height is
            // unchanged.
            PositionXZ = ServerPosition;            
        }

        List<Vector2> m_aWayPoints = new List<Vector2>();

        GameTimer m_CountMovePosListTimer = new GameTimer(1f, true);

        void GenPosList()
        {            
            // The list always ends with one or two points, so a freshly built path always has a
            // next waypoint.
            m_aWayPoints.Clear();
            // Plans two seconds of travel, so speed 5 gives 10 units.
            float moveDist = MoveSpeed * 2f;
            var dir = GameUtil.AsVector3XZ(m_ServerForward).normalized;
            var from = ServerPosition.AsVector3XZ(Position.y);
            var to = from + dir * moveDist;
            NavMeshHit navMeshHitInfo;
            // The cast starts 0.2 behind the position, so navMeshHitInfo.distance includes that
            // offset.
            bool bIsHit = UnityEngine.AI.NavMesh.Raycast(from + dir * - 0.2f, to, out navMeshHitInfo, NavMesh.AllAreas);
            if (bIsHit)
            {
                if (DebugParams.Inst.EnableDebugMove)
                {
                    firstHitInfo = navMeshHitInfo;
                }
                

                // The first waypoint is the hit point pulled back 0.1 toward the start.
                var firstPos = AdjustForTooCloseBlock(navMeshHitInfo.position, dir);
                m_aWayPoints.Add(firstPos);

                // This gives the distance left after reaching the block: 10 planned and a hit at 3
                // leave 10 − 2.9 = 7.1 to slide along it, provided more than 0.1 remains.
                var dist2Block = navMeshHitInfo.distance - CLOSE_TO_BLOCK_SPACE;
                if (dist2Block < 0)
                    dist2Block = 0;
                moveDist -= dist2Block;
                if (moveDist - CLOSE_TO_BLOCK_SPACE > float.Epsilon)
                {
                    //沿着碰撞平面圆角移动个moveDist - CLOSE_TO_BLOCK_SPACE
                    //向量法线(z, -x)
                    var moveDir = new Vector2(navMeshHitInfo.normal.z, -navMeshHitInfo.normal.x).normalized;
                    //moveDir向量与现有方向夹角大于90度，使用(-z, x)
                    if (Vector2.Dot(new Vector2(dir.x, dir.z), moveDir) < 0)
                    {
                        moveDir = -moveDir;
                    }                    
                    dir = new Vector3(moveDir.x, 0, moveDir.y).normalized;                                        
                    from = new Vector3(firstPos.x, Position.y, firstPos.y);
                    // The slide uses the full remaining distance, and its end, or the next hit,
                    // becomes the second and last waypoint.
                    to = from + dir * moveDist;

                    //在第一个交点的碰撞面沿着moveDir方向再平移startDistToSpace的碰撞检测
                    bIsHit = UnityEngine.AI.NavMesh.Raycast(from, to, out navMeshHitInfo, NavMesh.AllAreas);
                    if (bIsHit)
                    {
                        firstPos = AdjustForTooCloseBlock(navMeshHitInfo.position, dir);
                        m_aWayPoints.Add(firstPos);
                    }
                    else
                    {
                        m_aWayPoints.Add(AdjustForTooCloseBlock(to, dir));
                    }
                }
            }
            else
            {
                m_aWayPoints.Add(AdjustForTooCloseBlock(to, dir));
            }
        }

        Vector2 AdjustForTooCloseBlock(Vector3 p, Vector3 dir)
        {
            // For example, p (5,0,5) with dir (1,0,0) gives (4.9, 5).
            p -= dir * CLOSE_TO_BLOCK_SPACE;
            return new Vector2(p.x, p.z);            
        }
        
        
        //客户端为自己产生移动数据的时候，以最快速度发送2S内移动点
        int m_nNextWayPointIndex = -1;
        int m_nMovePosListMsgCount;

        void sendPosList()
        {
            
            // RecvMovePosList reads this same message type for fighters that aren't local.
            C2F_MovePosList protocol = new C2F_MovePosList();

            protocol.uObjID = LogicGO.ObjID;
            protocol.fMoveSpeed = MoveSpeed;
            protocol.Dir = ServerForward.ToCoolVector2();
            protocol.CurrPos = ServerPosition.ToCoolVector2();

            for (int i = 0; i < m_aWayPoints.Count; ++i)
            {
                protocol.PosList.Add(m_aWayPoints[i].ToCoolVector2());
            }
            Main.Inst.NetWork.SendToFightServer(protocol);

            if (DebugParams.Inst.EnableDebugMove)
            {
                m_nMovePosListMsgCount++;
            }

        }

        
        public virtual void RecvMovePosList(C2F_MovePosList movePosListMsg)
        {
			// Only fighters that aren't local take this path; the local one builds its own list.
			Global.Log.Assert(Master != Helper.LocalFighter);                        
            
			ServerForward = movePosListMsg.Dir.ToUVector2();
			if (!m_bIsMoving)
			{
                StartMove();
			}

			var serverPosition = m_ServerPosition;                        
            var currPos = movePosListMsg.CurrPos.ToUVector2();
            // Keeps the local simulation unless it is 2 units or more from the sent position, in
            // which case it re-places onto the map position; 1.5 apart is kept, 2.5 apart snaps.
            if (UnityEngine.Vector2.Distance(serverPosition, currPos) >= 2f)
            {
                m_ServerPosition = m_MapComp.GetPos(currPos).xz();
            }                        

            m_fStartMoveTime = Time.time;

            // Replacing the list with index -1 makes the next SimulateWalkForOther start at
            // waypoint 0.
            m_nNextWayPointIndex = -1;
            m_aWayPoints.Clear();
            for (int i = 0; i < movePosListMsg.PosList.Count; ++i)
            {
                m_aWayPoints.Add(movePosListMsg.PosList[i].ToUVector2());
            }
            if (m_aWayPoints.Count > 0)
            {
                m_fLeftDistToNextWayPoint = (m_aWayPoints[0] - ServerPosition).magnitude;
            }
        }

        public void RecvStopMove(C2F_StopMove msg)
        {
            Global.Log.Assert(Master != Helper.LocalFighter);

            // The displayed position then eases to this point through LerpPos.
            m_ServerPosition = msg.CurrPos.ToUVector2();
            m_aWayPoints.Clear();
            StopMove();
        }

        //注意同基于离散的移动模拟，模拟结果有误差
        public void SimulateMove(C2F_FighterMove moveMsg)
        {
            Global.Log.Assert(Master == Helper.LocalFighter);

            // Flips the moving state only on a change; a moving command while already moving just
            // replans with the new direction.
            if (moveMsg.bIsMoving != m_bIsMoving)
            {
                if (!moveMsg.bIsMoving)
                {
                    this.StopMove();
                }
                else
                {
                    this.StartMove();
                }
            }

			if(moveMsg.bIsMoving)
			{
				ServerForward = moveMsg.dir.ToUVector2();
				m_fStartMoveTime = Time.time;
				m_fStartCheckTurnaroundTime = Time.time;
                m_nNextWayPointIndex = -1;

                MoveSpeed = moveMsg.fMoveSpeed;                
                GenPosList();
				if (m_aWayPoints.Count > 0)
                {
                    m_fLeftDistToNextWayPoint = (m_aWayPoints[0] - ServerPosition).magnitude;
                }                
                sendPosList();
            }
			else
			{
			    // StopMove has already cleared bIsMoving, so the simulation halts at the server
			    // position reported here.
			    C2F_StopMove stopMoveMsg = new C2F_StopMove();
                stopMoveMsg.uObjID = Helper.LocalFighter.ObjID;
                stopMoveMsg.CurrPos = ServerPosition.ToCoolVector2();
                Main.Inst.NetWork.SendToFightServer(stopMoveMsg);
			}
        }
        

        #region debug only
        NavMeshHit firstHitInfo;
        #endregion
    }
}
