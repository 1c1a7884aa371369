/*
 * Floating text that appears at a world object's screen position. It drifts outward while fading
 * in and then out, and destroys itself after about two seconds. Start places it over the target
 * and plays a 0.9 second sequence; Update counts its lifetime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class FlyText : MonoBehaviour
    {
	    // transform of the target of text.
	    public Transform target;

	    // transform of UI
	    public RectTransform rect;

	    // "Text" component of text.
	    public Text text;

        public Vector2 dir = Vector2.one;

        private float durTime = 0;

        public float XOffset1 = 50f;
        public float YOffset1 = 80f;
        public float XOffset2 = 60f;
        public float YOffset2 = 60f;

        private float randomFactor = 0;

        void Start()
        {
            // Without a target there is nothing to place the text over, so the object removes
            // itself.
            if(target == null )
            {
                Destroy(gameObject);
                return;
            }

            UpdateScreenPos();
            {
                var color = text.color;
                color.a = 0;
                text.color = color;
            }

            var seq = DOTween.Sequence();

            var targetPosition = rect.position;

            targetPosition.x += XOffset1 * dir.x;
            targetPosition.y += YOffset1 * dir.y;

            // show animation.
            var animationShow = rect.DOMove(targetPosition, 0.2f);
            var textColorAnim = text.DOColor(new Color(text.color.r, text.color.g, text.color.b, 1), 0.2f);

            var hideTextColorAnim = text.DOColor(new Color(text.color.r, text.color.g, text.color.b, 0), 0.5f);


            // Both offsets are taken from the starting position, not from the end of the first
            // move. With dir (1,1) the text moves 50 right and 80 up in 0.2 s and holds for 0.2 s.
            // It then ends 60 right and 60 up over 0.5 s while fading out.
            var target2 = rect.position;

            target2.x += XOffset2 * dir.x;
            target2.y += YOffset2 * dir.y;

            var hideTextPos = rect.DOMove(target2, 0.5f);

            seq.Append(animationShow);
            seq.Join(textColorAnim);
            seq.AppendInterval(0.2f);
            seq.Append(hideTextPos);
            seq.Join(hideTextColorAnim);
        }

        void Update()
        {
            // The check runs before the frame time is added, so the object is destroyed on the
            // first frame after two seconds have built up.
            if(durTime >= 2/*lifeTime*/)
            {
                Destroy(gameObject);
                return;
            }
            durTime += Time.deltaTime;
        }

        // change the Position of the World Coordiante to UI.
        public void UpdateScreenPos()
        {
            Vector3 pos = Helper.MainCamera.WorldToScreenPoint(target.position);

            var canvas = Main.Inst.BattleUI.GetUI<UIHUD>().go.GetComponent<Canvas>();

            // Screen pixels are divided by the HUD canvas scale factor to get canvas units: 800 px
            // at scale 2 gives 400.
            rect.anchoredPosition = pos.AsVector2()/ canvas.scaleFactor;
        }
    }
}
