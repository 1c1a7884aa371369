/*
 * Turns the on-screen stick into movement commands for the local fighter. OnMove stores the stick
 * vector, Update resends it every fSendInterval seconds while moving, and OnMoveEnd sends the
 * stop. Each command is rotated by the camera yaw and passed to WalkComp.SimulateMove, which does
 * the networking. SendMoveCmd drops commands that repeat the last one.
 */
using UnityEngine;
using Cool.Share.Protocol;

namespace Cool
{
	public class UIJoyStickView : MonoBehaviour
	{
		private Vector2 m_XY;
		private bool m_bIsMove;
		
		public float fSendInterval = 0.2f;

		private Vector2 m_LastSendXY = Vector2.zero;
		
		private bool m_bLastSendIsMoving;

		void Start()
		{

		}


		public void OnMoveStart()
		{
			m_bIsMove = true;
			// A zero time lets the first Update send at once.
			time = 0;
			m_LastSendXY = Vector2.zero;
			m_bLastSendIsMoving = false;

			if (DebugParams.Inst.EnableDebugMove)
				Global.Log.Debug("start move");
		}

		public void OnMove(Vector2 xy)
		{
			m_XY = xy;
		}

		public void OnMoveEnd()
		{
			m_bIsMove = false;
			SendMoveCmd(m_bIsMove, getMoveDir());
		}

		Vector2 getMoveDir()
		{
			Quaternion q = Quaternion.Euler(0, Helper.MainCamera.transform.eulerAngles.y, 0);//获取摄像机视角的Y轴旋转，并得到四元数			
			var v3 = q * (m_XY.AsVector3XZ());//将坐标系转换到以上经过Y轴旋转后的坐标系，若是站立不动或在此台阶上移动，角色的坐标系应该是经过此旋转后的坐标系
			// With a camera yaw of 90°, stick (0,1) becomes (1,0).
			return v3.xz();

		}

		float time;

		void Update()
		{
			if (Helper.LocalFighter == null)
				return;

			if (Helper.LocalFighter.dead)
				return;

			var state = Main.Inst.Player.Fighter.StateComp;
			if (m_bIsMove && Time.time - time >= fSendInterval && state.CanMove())
			{
				time = Time.time;
				SendMoveCmd(m_bIsMove, getMoveDir());
			}

		}

		void SendMoveCmd(bool isMoving, Vector2 dir)
		{
			if (Helper.LocalFighter == null)
				return;

			float distAngle = Vector2.Angle(dir, m_LastSendXY);
			// Sends when the moving flag differs from the last send or from the walk component, or
			// when the direction turned 0.5° or more.
			if (isMoving != m_bLastSendIsMoving || isMoving != Helper.LocalFighter.WalkComp.bIsMoving || distAngle >= 0.5f)
			{
				// These are recorded even when charging blocks the command, so that command is not
				// retried unless something else changes.
				m_bLastSendIsMoving = isMoving;
				m_LastSendXY = dir;

				if (!Helper.LocalFighter.StateComp.InChargeState())
				{
					C2F_FighterMove cmd = new C2F_FighterMove();

					cmd.uObjID = Helper.LocalFighter.ObjID;
					cmd.bIsMoving = isMoving;
					cmd.dir = dir.ToCoolVector2();
					cmd.fMoveSpeed = Helper.LocalFighter.WalkComp.MoveSpeed;
					Helper.LocalFighter.WalkComp.SimulateMove(cmd);
				}
			}
		}

		public void SendLastXY()
		{
			// Re-applies the last recorded command without the repeat check.
			C2F_FighterMove cmd = new C2F_FighterMove();
			cmd.uObjID = Helper.LocalFighter.ObjID;
			cmd.bIsMoving = m_bLastSendIsMoving;
			cmd.dir = m_LastSendXY.ToCoolVector2();
			cmd.fMoveSpeed = Helper.LocalFighter.WalkComp.MoveSpeed;
			Helper.LocalFighter.WalkComp.SimulateMove(cmd);
		}


	}
}
