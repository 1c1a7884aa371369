/*
 * Shows the battle safe area from server data. Load takes the SafeArea effect object from the pool
 * and activates it. For each F2C_SafeAreaData, Receive schedules the shrink countdown prompts,
 * resets the blue circle and starts its shrink, places the white circle, and hides the white
 * circle when the area is finished. Receive uses m_goSafeArea, so Load must run first.
 */
using Cool.Share.Protocol;
using config;
using config.safeArea;
using System;
using UnityEngine;

namespace Cool
{
    public class ClientSafeArea : CompBase
    {
        public static bool bEnableDebug = false;

        /// <summary>
        /// PROMPT_TIME[i] is the number of seconds before the shrink at which tip PROMPT_ID[i]
        /// appears; the loop in Receive relies on these times being in descending order.
        /// </summary>
        static int[] PROMPT_TIME = new int[]       { 60, 30, 10, 0 };
        static string[] PROMPT_ID = new string[]   { "TSX00007", "TSX00036", "TSX00037", "TSX00038" };

        GameObject m_goSafeArea;

        public ClientSafeArea()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public void Load()
        {
            if (m_goSafeArea == null)
            {
                m_goSafeArea = PoolManager.Instance().GetResObj("Effect", "SafeArea", PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
            }
            m_goSafeArea.SetActive(true);
        }

        public void OnFightSceneShutdown()
        {
            if (m_goSafeArea != null)
            {
                m_goSafeArea.SetActive(false);
            }
        }
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
        }
        public void Receive(F2C_SafeAreaData msg)
        {
            CoolVector2 whiteCenter = msg.whiteCenter;
            int areaConfigID = msg.currSafeAreaConfigID;
            SafeAreaConfig currConfig = TableConfigs.getConfById<SafeAreaConfig>(areaConfigID);
            CoolVector2 blueCenter = msg.blueCenter;
            float blueRadius = msg.blueRadius;
            bool isLastArea = msg.isLastArea;
            int startTime = msg.startTime; // ANSI
            bool isFinished = msg.isFinished;
            int leftSecond = msg.leftSecond;

            float whiteRadius = currConfig.whiteInitRadius;

            // startTime is in the same units as ClientTimeMgr.GetANSITime, since restTime below
            // subtracts one from the other; the shrink begins blueStartShrinkTime after it.
            var startShrinkTime = ClientTimeMgr.CreateDateTime(startTime + currConfig.blueStartShrinkTime);

            // 缩圈倒计时
            int restTime = startTime + currConfig.blueStartShrinkTime - ClientTimeMgr.GetANSITime();
            Global.Log.Debug("client safe area Receive F2C_SafeAreaData, {0}, blueStartShrinkTime {1}", DateTime.Now, restTime);
            // With startTime 1000, blueStartShrinkTime 120 and now 1050, restTime is 70, and
            // prompts are scheduled only while it is positive.
            if (restTime > 0)
            {
                Main.Inst.BattleUI.GetUI<UISafeArea>().SetSafeAreaStartShrinkTime(startShrinkTime);
                // 第一次通知剩余时间
                if (restTime == currConfig.blueStartShrinkTime)
                {
                    Helper.UIPrompt.SetTip("TSX00015", restTime); // 缩圈倒计时
                }

                // 轮询倒计时
                for (int i = PROMPT_TIME.Length - 1; i >= 0; i--)
                {
                    // Walks from the smallest prompt time upward and stops at the first one
                    // already passed. With restTime 45, events fire after 45, 35 and 15 seconds
                    // for the 0, 10 and 30 prompts; 60 has already passed, so the loop breaks.
                    if (restTime >= PROMPT_TIME[i])
                    {
                        IntervalEvent intervalEvent = new IntervalEvent(restTime - PROMPT_TIME[i], EventBase.LoopType.None);
                        // Copied to a local so each closure captures its own tip ID rather than
                        // the shared loop variable.
                        string id = PROMPT_ID[i];
                        intervalEvent.ExecuteEvent = () =>
                        {
                            Helper.UIPrompt.SetTip(id);
                        };

                        Main.Inst.ClientWorld.FightEventProcessor.Add(intervalEvent, ClientTimeMgr.Now);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The white circle may be inactive, hence the includeInactive overload; the blue
            // circle is found only among active children.
            WhiteCircle whiteCircle = m_goSafeArea.GetComponentInChildren<WhiteCircle>(true);
            BlueCircle blueCircle = m_goSafeArea.GetComponentInChildren<BlueCircle>();

            blueCircle.Reset(blueRadius, blueCenter.ToUVector3XZ(), currConfig.blueShrinkTime);
            // restTime is passed even when it is zero or negative, which means the shrink start
            // time has already passed.
            blueCircle.StartShrink(restTime);

            whiteCircle.Reset(currConfig.whiteInitRadius, whiteCenter.ToUVector3XZ());

            if (isFinished)
            {
                if (whiteCircle != null)
                {
                    whiteCircle.gameObject.SetActive(false);
                }
            }

            if (bEnableDebug)
            {
                GameObject go = GameObject.Find("SafeAreaDebug");
                if (go == null)
                {
                    go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    go.name = "SafeAreaDebug";
                }

                go.transform.position = blueCenter.ToUVector3XZ();
                // The debug cube spans the blue circle's diameter in X and Z and is 0.3 high:
                // radius 50 gives 100 by 0.3 by 100.
                go.transform.localScale = new Vector3(1, 0, 1) * 2 * blueRadius + new Vector3(0, 0.3f, 0);
            }
        }
        public void HandleSafeAreaFinished()
        {
            if (m_goSafeArea != null)
            {
                // Found even when already inactive.
                var white = m_goSafeArea.GetComponentInChildren<WhiteCircle>(true);
                white.gameObject.SetActive(false);
            }
        }
    }
}
