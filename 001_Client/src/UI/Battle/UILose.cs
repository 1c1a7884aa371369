/*
 * Defeat panel built on the fight-result panel: after the base init it finds the Btn_GuanZhan
 * button among its children and routes its clicks to a private handler.
 */
namespace Cool
{
    public class UILose : UIFightResult
    {
        public override void OnInit()
        {
            base.OnInit();

            UnityEngine.UI.Button GuanZhan = this.FindChild<UnityEngine.UI.Button>("Btn_GuanZhan");
            GuanZhan.onClick.AddListener(OnClick_BtnGuanZhan);
        }

        private void OnClick_BtnGuanZhan()
        {

        }
    }
}
