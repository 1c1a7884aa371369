// Stands in for the game's fight server (not part of the project): the running fight's time limit and the shrinking
// safe area from the SafeAreaConfig rows, with its damage to those outside.
using System;
using System.Linq;
using Cool;
using Cool.Share.Protocol;
using static GameServer.Rules;

namespace GameServer
{
    partial class Fight
    {
        int m_Phase = -1, m_PhaseStartUnix;
        long m_PhaseStart;
        bool m_SafeDone;
        float m_FromX, m_FromZ, m_FromR, m_ToX, m_ToZ, m_ToR;

        /// <summary>
        /// The fight runs: the first safe area phase, the damage ticks, the time limit (SNI00005).
        /// </summary>
        void OnRunning()
        {
            CheckEnd();
            m_FromX = CenterX;
            m_FromZ = CenterZ;
            m_FromR = BlueStartRadius;
            StartPhase(0);
            After(DamageTickMS, SafeTick);
            After(TimeLimitSeconds * 1000L, () =>
            {
                if (State == GameStateID.FightRunning)
                    End(Alive.OrderByDescending(f => f.Hp).FirstOrDefault());
            });
        }

        /// <summary>
        /// Phase i: blueStartShrinkTime s after it starts, the blue circle shrinks for blueShrinkTime s onto a white
        /// circle of whiteInitRadius inside it; then the next phase. After the last, the area is finished.
        /// </summary>
        void StartPhase(int i)
        {
            if (State != GameStateID.FightRunning)
                return;
            if (i > 0)
            {
                m_FromX = m_ToX;
                m_FromZ = m_ToZ;
                m_FromR = m_ToR;
            }
            if (i >= SafeAreas.Count)
            {
                m_SafeDone = true;
                Send(SafeAreaMsg());
                return;
            }
            var c = SafeAreas[i];
            m_Phase = i;
            m_PhaseStart = Program.Now;
            m_PhaseStartUnix = (int)(Program.UnixMS / 1000);
            m_ToR = c.whiteInitRadius;
            double a = Program.Rand.NextDouble() * 2 * Math.PI, r = Program.Rand.NextDouble() * Math.Max(0, m_FromR - m_ToR) * 0.5;
            m_ToX = ClampX(m_FromX + (float)(r * Math.Cos(a)));
            m_ToZ = ClampZ(m_FromZ + (float)(r * Math.Sin(a)));
            Send(SafeAreaMsg());
            After((c.blueStartShrinkTime + c.blueShrinkTime) * 1000L, () => StartPhase(i + 1));
        }

        F2C_SafeAreaData SafeAreaMsg()
        {
            var c = SafeAreas[m_Phase];
            long end = m_PhaseStart + (c.blueStartShrinkTime + c.blueShrinkTime) * 1000L;
            return new F2C_SafeAreaData
            {
                whiteCenter = V2(m_ToX, m_ToZ), blueCenter = V2(m_FromX, m_FromZ), blueRadius = m_FromR,
                currSafeAreaConfigID = c.getIntUid(), isLastArea = m_Phase == SafeAreas.Count - 1, startTime = m_PhaseStartUnix,
                isFinished = m_SafeDone, leftSecond = (int)Math.Max(0, (end - Program.Now) / 1000),
            };
        }

        /// <summary>
        /// The blue circle now.
        /// </summary>
        void Blue(out float x, out float z, out float r)
        {
            var c = SafeAreas[m_Phase];
            float k = m_SafeDone ? 1 : ((Program.Now - m_PhaseStart) / 1000f - c.blueStartShrinkTime) / Math.Max(1, c.blueShrinkTime);
            k = Math.Max(0, Math.Min(1, k));
            x = m_FromX + (m_ToX - m_FromX) * k;
            z = m_FromZ + (m_ToZ - m_FromZ) * k;
            r = m_FromR + (m_ToR - m_FromR) * k;
        }

        /// <summary>
        /// Every SNI00004 ms: who is outside the blue circle is told so (F2C_PlayerSafeArea when it changes) and gets
        /// the phase's target buff (poison).
        /// </summary>
        void SafeTick()
        {
            if (State != GameStateID.FightRunning || m_Phase < 0)
                return;
            float x, z, r;
            Blue(out x, out z, out r);
            foreach (Fighter f in Alive.ToList())
            {
                bool outside = f.Dist(x, z) > r;
                if (outside != f.OutOfBlue)
                {
                    f.OutOfBlue = outside;
                    f.Send(new F2C_PlayerSafeArea { outOfSafeArea = outside });
                }
                if (outside)
                    AddBuff(f, SafeAreas[m_Phase].targetBuff, null);
            }
            After(DamageTickMS, SafeTick);
        }

        void SendSafeArea(Fighter f)
        {
            if (m_Phase < 0)
                return;
            f.Send(SafeAreaMsg());
            f.Send(new F2C_PlayerSafeArea { outOfSafeArea = f.OutOfBlue });
        }
    }
}
