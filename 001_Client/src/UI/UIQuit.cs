/*
 * Quit dialog. The quit button ends the application through Application.Quit and hides the panel,
 * while the cancel button only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIQuit : UIBase
    {
        public UIQuit()
            : base()
        {
        }

        public override void OnInit()
        {
            base.OnInit();
            Button btn = FindChild<Button>("BtnQuit");
            // Both handlers are attached once, in OnInit.
            btn.onClick.AddListener(delegate()
            {
                Application.Quit();
                Hide();
            });
            btn = FindChild<Button>("BtnCancle");
            btn.onClick.AddListener(delegate()
            {
                Hide();
            });
        }
    }

}
