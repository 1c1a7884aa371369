/*
 * HUD panel that, after the base initialization, caches the Canvas on its root object in a public
 * field.
 */
using UnityEngine;
using UnityEngine.UI;


namespace  Cool
{
    public class UIHUD : UIBase
    {
        public Canvas mHUDCanvas;

        public override void OnInitAfter()
        {
            base.OnInitAfter();

            mHUDCanvas = go.GetComponent<Canvas>();
        }
    }
}
