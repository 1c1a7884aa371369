/*
 * Shows the surviving-fighter count from the game procedure and the local fighter's kill count,
 * refreshed whenever OnDataChanged is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIDataTips : UIBase
    {
        Text killText;
        Text survivalText;

        public override void OnInit()
        {
            survivalText = FindChild<Text>("Survival");
            killText = FindChild<Text>("Kill");
        }

        public void OnDataChanged()
        {
            survivalText.text = Main.Inst.ClientWorld.GameProcedure.nSurvivalFighterNum.ToString();

            killText.text = Helper.LocalFighter.GetComp<ClientDataProfiler>().kill.ToString();
        }
    }
}
