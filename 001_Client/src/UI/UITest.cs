/*
 * Test panel that sets its child Text to a fixed greeting when it is initialized.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UITest : UIBase
    {
        public UITest():base()
        {
        }
        public override void OnInit()
        {
            base.OnInit();
            var text = FindChild<Text>("Text");
            text.text = "hello cool";
        }
    }
}
