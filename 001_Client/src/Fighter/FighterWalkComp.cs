/*
 * Drives where a fighter's model faces, built on the shared walking simulation. For the local
 * fighter, requested facings go into LocalFaceForward and are eased in each Breath. For other
 * fighters they go into ServerFaceForward and the base easing applies. Each Breath first picks a
 * facing, then runs the base movement and easing: the facing is the movement direction when there
 * is no explicit facing, target or fight state, or the horizontal direction to a live, visible
 * face target. OnChangeFace2Server also reports local facing changes to the fight server, skipping
 * repeats and throttling them.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
	public class FighterWalkComp : WalkComp
	{
		#region local face forward change

		private UnityEngine.Vector3 lastFaceForward = UnityEngine.Vector3.zero;
		private bool bIsArriveLocalFaceForward = true;
		public bool IsArriveLocalFaceForward
		{
			get { return bIsArriveLocalFaceForward; }
		}

		private UnityEngine.Vector3 m_LocalFaceForward = UnityEngine.Vector3.forward;
		public UnityEngine.Vector3 LocalFaceForward
		{
			get { return m_LocalFaceForward; }
			set
			{
				m_LocalFaceForward = value;
				// Any new target restarts the easing in LerpLocalFaceForward, which runs until the
				// angle drops to ArriveFaceAngle.
				bIsArriveLocalFaceForward = false;
			}
		}

		private float fLastChangeFaceTime;
		
		private bool bLastIsChangeFace;

		/// <summary>
		/// Seconds that must pass between two facing messages with the same bIsChangeFace flag; a
		/// flipped flag is sent at once.
		/// </summary>
		private float fSendChangeFaceInterval = 0.5f;
		#endregion

		private Fighter m_Fighter;

		public override void Init()
		{
			base.Init();
			m_Fighter = GetMaster<Fighter>();
		}

		/// <summary>
		/// Sets both the server-side targets and the displayed values from the same data, so the
		/// per-tick easing starts already arrived instead of gliding from the old pose.
		/// </summary>
		public void OnLoad(F2C_InitFighterData data)
		{
			MoveSpeed = data.baseData.fMoveSpeed;
			ServerPosition = data.baseData.pos.ToUVector2XZ();
			Position = data.baseData.pos.ToUVector3();
			ServerForward = data.baseData.forward.ToUVector2XZ();
			Forward = data.baseData.forward.ToUVector3();
			FaceForward = data.baseData.faceForward.ToUVector3();
			bIsMoving = false;
		}

		public void OnLoadForAppear(F2C_FighterAppear data)
		{		
			MoveSpeed = data.fMoveSpeed;
			ServerPosition = data.pos.ToUVector2XZ();
			Position = data.pos.ToUVector3();
			ServerForward = data.forward.ToUVector2XZ();
			Forward = data.forward.ToUVector3();
			FaceForward = data.faceForward.ToUVector3();
			bIsMoving = false;
		}

		public override void Breath( int nElapseMS )
		{
			if (m_Fighter == null)
				return;

			if (m_Fighter.dead)
				return;

			//没有在追踪的目标
			if (IsFaceForwardEqualsForward() && bIsMoving)
			{
				// Because this test needs FaceTarget to be null, it never applies in the same tick
				// as Change2FaceTarget below.
				OnChangeFace2Local(false, Forward, false);
			}

			Change2FaceTarget();

			// Runs after the facing is picked, so this tick's easing already heads for it.
			base.Breath(nElapseMS);
		}

		public override void RecvMovePosList(C2F_MovePosList movePosListMsg)
		{
			base.RecvMovePosList(movePosListMsg);
		}

		bool IsFaceForwardEqualsForward()
		{
			return !bIsChangeFaceForward && m_Fighter.FaceTarget == null && !m_Fighter.StateComp.InFightState();
		}

		protected override void LerpFaceForward()
		{
			if (m_Fighter.IsSelf)
			{
				LerpLocalFaceForward();
			}
			else
			{
				base.LerpFaceForward();
			}
		}

		void LerpLocalFaceForward()
		{
			if (!bIsArriveLocalFaceForward)
			{
				// Angle is in degrees. Each call closes 30% of the remaining gap, so 10° becomes
				// 7°, then 4.9°, until a gap of 0.01° or less snaps exactly.
				float fAngle = UnityEngine.Vector3.Angle(FaceForward, LocalFaceForward);
				if (fAngle <= ArriveFaceAngle)
				{
					bIsArriveLocalFaceForward = true;
					FaceForward = LocalFaceForward;
				}
				else
				{
					FaceForward = UnityEngine.Vector3.Slerp(FaceForward, LocalFaceForward, FaceForwardLerpSmooth);
				}
			}
		}

		public void SyncLocalFaceForward()
		{
			bIsArriveLocalFaceForward = true;
			FaceForward = LocalFaceForward;
		}

		bool Change2FaceTarget()
		{		 
			var faceTarget = m_Fighter.FaceTarget;
			if (faceTarget != null)
			{				
				if (!faceTarget.dead && faceTarget.ViewComp.isVisible)
				{
					Cool.CoolMath.Vector3 v3 = faceTarget.Position - m_Fighter.Position;
					// Dropping y keeps the facing horizontal when the target stands higher or
					// lower.
					v3.y = 0;
					OnChangeFace2Local(false, v3.ToUVector3());								
					return true;
				}
			}

			return false;
		}

		public override void OnMoveStart()
		{
			base.OnMoveStart();
		}

		public override void OnMoveStop()
		{
			base.OnMoveStop();
		}

		public void OnChangeFace2Local(bool bIsChangeFace, UnityEngine.Vector3 faceForward, bool bAtOnce = false)
		{
			if (m_Fighter.dead)
				return;

			if (m_Fighter.StateComp.InChargeState())
				return;

			faceForward.Normalize();
			if (m_Fighter.IsSelf)
			{
				LocalFaceForward = faceForward;
				bIsChangeFaceForward = bIsChangeFace;

				if (bAtOnce)
				{
					FaceForward = LocalFaceForward;
				}
			}

			// For other fighters, only a facing with bIsChangeFace false is applied, becoming the
			// target of the base easing.
			if (!bIsChangeFace && !m_Fighter.IsSelf)
			{
				ServerFaceForward = faceForward;
			}
		}

		public void OnChangeFace2Server(bool bIsChangeFace, UnityEngine.Vector3 faceForward)
		{
			// Skips resending an identical facing with the same flag.
			if (faceForward == lastFaceForward && bIsChangeFace == bLastIsChangeFace)
				return;

			// Within 0.5 s of the last send only a flipped bIsChangeFace gets through, so sends at
			// 10.0 s and 10.3 s with the same flag keep only the first.
			if (Time.time - fLastChangeFaceTime < fSendChangeFaceInterval && bIsChangeFace == bLastIsChangeFace)
				return;

			if (!m_Fighter.IsSelf || m_Fighter.dead)
				return;

			if (m_Fighter.StateComp.InChargeState())
				return;

			faceForward.Normalize();

			// The last-sent values are recorded only after all checks pass, so dropped calls don't
			// restart the throttle.
			lastFaceForward = faceForward;
			fLastChangeFaceTime = Time.time;
			bLastIsChangeFace = bIsChangeFace;

			LocalFaceForward = faceForward;
			bIsChangeFaceForward = bIsChangeFace;

			FighterChangeFace nMsg = new FighterChangeFace();				
			nMsg.bIsChangeFace = bIsChangeFace;
			nMsg.FaceForward = faceForward.ToCoolVector3();						
			Main.Inst.NetWork.SendToFightServer(nMsg);
		}

		public void OnChangeLocalFace(UnityEngine.Vector3 faceForward, bool bLerp = true)
		{
			// Unlike the other entry points, this one does not normalize faceForward. With bLerp
			// false, FaceForward snaps here, and the next LerpLocalFaceForward finds a zero angle
			// and marks it arrived.
			LocalFaceForward = faceForward;
			if (!bLerp)
			{
				FaceForward = faceForward;
			}
		}
	}
}
