/*
 * At init, detaches the MiniMap child from the panel and places it at the scene root with world
 * position zero and unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIMinimap : UIBase
    {
        public override void OnInit()
        {
            base.OnInit();
            
            Transform tsfm = this.FindChild("MiniMap").transform;
            tsfm.parent = null;
            tsfm.position = Vector3.zero;
            tsfm.localScale = new Vector3(1, 1, 1);
        }

    }
}
