/*
 * Follows the local player with the main camera. Init reads the camera config and sets the
 * camera's local rotation and offset under its parent rig. Breath then puts the rig at the
 * player's walk position plus the center offset on each tick. The offset can be eased toward
 * targetCenter in two ways: quick-back moves at quickBackSpeed units per second, and adjusting
 * moves at the config speed. While a drag is active, adjusting is cleared. CheckInBounds and
 * ClampCenter treat the offset as lying inside an ellipse whose half-axes depend on the signs of x
 * and z.
 */
using Cool.Share;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Cool
{ 
    /// <summary>
    /// 存储具体数据
    /// </summary>
    public class CameraControlFixedUpdate : UpdateProxyBase
    {
        public CameraControl   cameraControl;
        public override void Breath(int nElapseMS)
        {
        }
    }


    public class CameraControl : CompBase
    {
        #region 主配置
        config.camera.CameraConfig cfg;
        #endregion


        public UnityEngine.Vector3 center;
        Vector3 targetCenter;
        bool onDrag;
        bool dragMoved;
        Vector3 dragDownPos;
        bool adjusting;
        bool onQuickBack;
        /// <summary>
        /// Uses the currently viewed fighter, which may differ from the fighter Breath follows.
        /// </summary>
        public Vector3 viewCenter { get { return Helper.CurrViewFighter.Position.ToUVector3() + center; } }
        public float quickBackSpeed = 20;

        Camera camera;
        Transform cameraRig;
        CameraControlFixedUpdate m_FixedUpdate = new CameraControlFixedUpdate();


        public override void Init()
        {
            //初始化配置
            foreach (var item in config.TableConfigs.getTableConf<config.camera.CameraConfig>())
            {
                // Each entry overwrites cfg, so when the table has several rows the last one
                // enumerated is used.
                cfg = item.Value as config.camera.CameraConfig;
            }
            if (cfg == null)
            {
                Debug.LogError("Camera Config is Null");
                return;
            }
            camera = Helper.MainCamera;
            cameraRig = camera.transform.parent;
            camera.transform.localEulerAngles = new Vector3(cfg.rotationX, cfg.rotationY, cfg.rotationZ);
            camera.transform.localPosition = new Vector3(cfg.offsetX, cfg.offsetY, cfg.offsetZ);
        }
       
        public override void Breath(int nElapseMS)
        {
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
                return;
            // Converts the tick from milliseconds to seconds; for example, 33 ms gives 0.033.
            float deltaTime = 0.001f * nElapseMS;
            if (onDrag)
            {
                adjusting = false;
            }
            else
            {
                bool bIsMoving = fighter.WalkComp.bIsMoving;
                bool inBounds = CheckInBounds(center);
                if (onQuickBack)
                {
                    Vector3 backFrom = targetCenter - center;
                    // This step uses Unity's frame time, while the adjusting step below uses the
                    // tick length passed in.
                    float stepLength = quickBackSpeed * Time.deltaTime;
                    // Squared lengths are compared to avoid a square root. Once the remaining gap
                    // fits in one step, the center snaps to the target and the mode ends instead
                    // of overshooting. For example, speed 20 and 0.05 s give a step of 1, so a gap
                    // of 0.8 snaps.
                    if (backFrom.sqrMagnitude <= stepLength * stepLength)
                    {
                        center = targetCenter;
                        onQuickBack = false;
                    }
                    else
                    {
                        center += backFrom.normalized * stepLength;
                    }
                }
            }
            if (adjusting)
            {
                Vector3 adjFrom = targetCenter - center;
                float stepLength = cfg.speed * deltaTime;
                if (adjFrom.sqrMagnitude <= stepLength * stepLength)
                {
                    center = targetCenter;
                    adjusting = false;
                }
                else
                {
                    center += adjFrom.normalized * stepLength;
                }
            }

            // The rig follows the walk component's position, with center added as a world-space
            // offset.
            cameraRig.position = fighter.WalkComp.Position + center;

            fighter.HUDComp.UpdateHPBar();
        }

        #region 新增方法
        /// <summary>
        /// unity椭圆判定
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public bool CheckInBounds(Vector3 d)
        {
            // Half-axes are chosen per side, so the ellipse can be lopsided, and the 1.025 limit
            // lets points slightly outside still count as inside. For example, with boundsXMax 10,
            // the point (10, 0, 0) gives exactly 1 and counts as inside.
            float a = d.x > 0 ? cfg.boundsXMax : cfg.boundsXMin;
            float b = d.z > 0 ? cfg.boundsZMax : cfg.boundsZMin;
            return d.x * d.x / a / a + d.z * d.z / b / b <= 1.025f;
        }
        /// <summary>
        /// 限制椭圆范围内运动
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public Vector3 ClampCenter(Vector3 d)
        {
            float a = d.x > 0 ? cfg.boundsXMax : cfg.boundsXMin;
            float b = d.z > 0 ? cfg.boundsZMax : cfg.boundsZMin;
            if (d.x * d.x / a / a + d.z * d.z / b / b > 1)
            {
                // A point outside the ellipse is rebuilt on its edge from the angle GetRadian
                // returns for the point in axis-normalized coordinates. Points inside are returned
                // unchanged, and y is never altered.
                float angle = GameUtil.GetRadian(new Vector2(d.x / a, d.z / b));
                d.x = a * Mathf.Cos(angle);
                d.z = b * Mathf.Sin(angle);
            }
            return d;
        }
        #endregion
        /// <summary>
        /// While onDrag is set, Breath clears adjusting and skips the quick-back step.
        /// </summary>
        public void OnDragBegan(PointerEventData data)
        {
            onDrag = true;
            dragMoved = false;
            dragDownPos = data.position;
        }
        public void OnDragMove(PointerEventData data)
        {
            dragMoved = true;
        }
        public void OnDragEnd(PointerEventData data)
        {
            onDrag = false;
        }
    }
}
