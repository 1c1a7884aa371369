/*
 * Floats a head message: Start places it 1.5 units above the target in HUD canvas units, and
 * Update moves it along dir at 100 per second until 0.5 s, holds until 0.7 s, then drifts at
 * UpSpd2 until lastTime destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
public class TopInfo : MonoBehaviour
{
    public Transform target;
    public RectTransform rect;
    public float height1= 50;
    public float UpSpd2 = 50;
    public float lastTime = 2f;
    float durTime = 0f;
    float mUpSpd1 = 0;
    public Text text;

    public Vector2 dir = Vector2.up;

    void Start()
    {
        // With no target it destroys itself at once.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        UpdateScreenPos();
        mUpSpd1 = 100;
        // A non-positive lifetime falls back to 2 s.
        if (lastTime <= 0)
            lastTime = 2f;
    }

    void Update()
    {
        durTime += Time.deltaTime;
        if (durTime < 0.5f)
        {
            Vector3 pos = rect.position;

            pos.x += dir.x * mUpSpd1 * Time.deltaTime;
            pos.y += dir.y * mUpSpd1 * Time.deltaTime;

            rect.position = pos;
        }
        else if(durTime>0.7f)
        {
            Vector3 pos = rect.position;

            pos.x += dir.x * UpSpd2 * Time.deltaTime;
            pos.y += dir.y * UpSpd2 * Time.deltaTime;

            rect.position = pos;
        }

        // With lastTime 2, the message moves from 0 to 0.5 s, holds from 0.5 to 0.7 s and drifts
        // from 0.7 to 2 s.
        if (durTime >= lastTime)
        {
            Destroy(gameObject);
        }
    }

    public void UpdateScreenPos()
    {
        Vector3 p = Helper.MainCamera.WorldToScreenPoint(target.position + Vector3.up*1.5f);

        UIHUD mHUDUI = Main.Inst.BattleUI.GetUI<UIHUD>();
        Canvas mHUDCanvas = mHUDUI.go.GetComponent<Canvas>();
        rect.anchoredPosition = p.AsVector2() / mHUDCanvas.scaleFactor;
    }
}
}
