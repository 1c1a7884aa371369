/*
 * Lobby main panel whose initialization only runs the base UIBase setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIMain : UIBase
    {
        public override void OnInit()
        {
            base.OnInit();
        }

        private void OnClickMatch(GameObject go)
        {

        }
    }
}
