/*
 * Caches the child "RawImage" component and exposes it read-only to other code.
 */
using UnityEngine.UI;

namespace Cool
{
    public class UIBlackFog : UIBase
    {
        public RawImage rawImage { get; private set; }

        public override void OnInit()
        {
            rawImage = go.transform.Find("RawImage").GetComponent<RawImage>();
        }
    }
}
