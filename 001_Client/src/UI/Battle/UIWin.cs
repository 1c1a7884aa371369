/*
 * Subclass of UIFightResult that adds no behavior; construction and OnInit defer to the base.
 */
using UnityEngine;
using Cool.Share;
using Cool.Share.Protocol;
using Cool;

namespace Cool
{
    public class UIWin : UIFightResult
    {
        public UIWin()
        {
        }

        public override void OnInit()
        {
            base.OnInit();
        }
    }
}
