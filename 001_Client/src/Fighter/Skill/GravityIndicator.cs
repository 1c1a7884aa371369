/*
 * Draws a predicted throw arc with a LineRenderer, plus a flat square marker mesh where the arc
 * lands or first hits something. A caller sets dir, sourcePos, maxDist, speed and range, then
 * calls Gen; the three property setters raise mRedraw when a value changes. Gen works only between
 * OnStart and OnEnd while that flag is set. It samples the arc, raycasts each segment against the
 * BlockEnv and ClientPlayer layers, and pins the remaining points to the first hit that is not the
 * local player's own fighter. Start caches the components and leaves the indicator hidden.
 */
using UnityEngine;
using UVector3 = UnityEngine.Vector3;

/// <summary>
/// Guarantees the LineRenderer, MeshRenderer and MeshFilter that Start fetches.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class GravityIndicator : MonoBehaviour
{
    //速度
    public float speed;

    //最长距离
    float mMaxDist;

    UVector3 mSourcePos = UVector3.zero;

    //方向
    UVector3 mDir = UVector3.zero;

    /// <summary>
    /// Unity's Vector3 inequality compares approximately, so a tiny change does not mark a redraw.
    /// </summary>
    public UVector3 dir
    {
        get
        {
            return mDir;
        }
        set
        {
            if (mDir != value)
                mRedraw = true;
            mDir = value;
        }
    }

    public UVector3 sourcePos
    {
        get
        {
            return mSourcePos;
        }
        set
        {
            if (mSourcePos != value)
                mRedraw = true;
            mSourcePos = value;
        }
    }

    public float maxDist
    {
        get { return mMaxDist; }
        set
        {
            if (mMaxDist != value)
                mRedraw = true;
            mMaxDist = value;
        }
    }

    //控制点的数目
    int mControlPointCount = 20;

    /// <summary>
    /// Starts true so that the first Gen after OnStart draws.
    /// </summary>
    bool mRedraw = true;

    public LineRenderer lineRender;

    //是否开始
    bool mStarted = false;
    MeshFilter meshFilter = null;
    MeshRenderer meshRenderer = null;
    Mesh mMesh = null;
    public float range=2f;

    public bool Started
    {
        get
        {
            return mStarted;
        }
    }

    public void Start()
    {

        if (!lineRender)
        {
            lineRender = GetComponent<LineRenderer>();
        }

        // 20 segments need 21 points, covering t = 0 through t = flyTime inclusive.
        lineRender.positionCount = mControlPointCount + 1;

        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();

        meshRenderer.sortingOrder = 1000;
        lineRender.sortingOrder = 1000;

        // The indicator stays inactive and invisible until OnStart.
        OnEnd();
    }

    public void Gen()
    {
        if (!mStarted)
            return;

        if (!mRedraw)
            return;

        // The vertical launch speed is chosen so the arc reaches world height 0 at flyTime. For
        // maxDist 10 and speed 10, T is 1; with a source height of 1.5, vy = 30 - 1.5 = 28.5, and
        // at t = 1 the height offset is 28.5 - 30 = -1.5, which lands at y 0.
        float flyTime = maxDist / speed;
        float gravity = 60f;

        float gravityNow = 0;

        gravityNow = flyTime * gravity / 2 - sourcePos.y / flyTime;

        // Horizontal motion comes from dir, and its y is replaced by the computed launch speed, so
        // horizontal travel at flyTime is dir times maxDist.
        UnityEngine.Vector3 p = dir;
        p.y = gravityNow;

        float timeStep = flyTime / mControlPointCount;

        bool hitTarget = false;
        UVector3 hitPos = UVector3.zero;
        UVector3 hitedPos = UVector3.zero;
        int idx = -1;

        for (int i = 0; i <= mControlPointCount; ++i)
        {
            float t = i * timeStep;
            UnityEngine.Vector3 controlPoint = UnityEngine.Vector3.zero;
            controlPoint.x = p.x * speed * t;
            controlPoint.z = p.z * speed * t;
            controlPoint.y = p.y * t - 1 / 2f * gravity * t * t;

            UVector3 controlPointPos = sourcePos + controlPoint;

            // Each segment runs from the previously written point to this one; after a hit, every
            // later point collapses onto hitPos so the line stops there.
            if (i >= 1 && !hitTarget)
            {
                UnityEngine.Vector3 target = lineRender.GetPosition(i - 1);

                LayerMask mask = LayerMask.GetMask(new string[] { "BlockEnv", "ClientPlayer" });

                // Without a local fighter no raycast runs and the arc is drawn unobstructed.
                if (Cool.Main.Inst.Player != null && Cool.Main.Inst.Player.Fighter != null)
                {
                    UnityEngine.Vector3 rayDir = controlPointPos - target;
                    float rayLen = rayDir.magnitude;
                    rayDir.Normalize();
                    Ray ray = new Ray(target, rayDir);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit, rayLen, mask))
                    {
                        ObjInfo objInfo = hit.collider.GetComponentInParent<ObjInfo>();

                        hitTarget = true;
                        // A hit on the local player's own fighter is ignored so the thrower
                        // doesn't block the arc, and the ray checks carry on for later segments.
                        if (objInfo != null && objInfo.objType == Define.ObjType.Player)
                        {
                            Cool.Fighter fighter = objInfo.obj as Cool.Fighter;
                            if (fighter != null && Cool.Main.Inst.Player.Fighter != null && fighter.ObjID == Cool.Main.Inst.Player.Fighter.ObjID)
                            {
                                hitTarget = false;
                            }
                        }

                        if (hitTarget)
                        {
                            idx = i;

                            hitPos = hit.point;
                            lineRender.SetPosition(i, hitPos);
                            hitedPos = hitPos;
                        }
                    }
                }
            }
            else if (hitTarget && idx <=mControlPointCount)
            {
                lineRender.SetPosition(i, hitPos);
            }

            if (!hitTarget)
            {
                lineRender.SetPosition(i, controlPointPos);
            }
        }

        // Without a hit, the marker sits at the horizontal landing point just above the ground.
        // Either way, its centre is taken relative to the local player's fighter position because
        // the mesh vertices are in this object's local space.
        if (!hitTarget)
        {
            UnityEngine.Vector3 center ;
            center.x= dir.x* maxDist+ sourcePos.x;
            center.z = dir.z * maxDist + sourcePos.z;
            center.y = 0.02f;
            meshFilter.mesh = Create(range, (center - Cool.Main.Inst.Player.Fighter.ViewComp.Position));
           }
        else
        {
            meshFilter.mesh = Create(range, (hitPos-Cool.Main.Inst.Player.Fighter.ViewComp.Position));
        }
    }


    /// <summary>
    /// Builds a square of side 2 × radius in the XZ plane around meshCenter from two triangles,
    /// with UVs from corner to corner; radius 2 gives corners at ±2, a 4 × 4 square. The previous
    /// mesh is destroyed so that rebuilding every Gen doesn't pile up meshes.
    /// </summary>
    Mesh Create(float radius, UnityEngine.Vector3 meshCenter)
    {
        Destroy(mMesh);
        Mesh mesh = new Mesh();
        mMesh = mesh;


        UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[4];
        UnityEngine.Vector3 v0 = meshCenter; v0.x -= radius; v0.z -= radius;
        vertices[0] = v0;
        UnityEngine.Vector3 v1 = meshCenter; v1.x -= radius; v1.z += radius;
        vertices[1] = v1; 
        UnityEngine.Vector3 v2 = meshCenter; ; v2.x += radius; v2.z -= radius;
        vertices[2] = v2; 
        UnityEngine.Vector3 v3 = meshCenter; v3.x += radius; v3.z += radius;
        vertices[3] = v3;

        Vector2[] uvs = new Vector2[vertices.Length];
        uvs[0] = new Vector2(0f, 0f);
        uvs[1] = new Vector2(0f,1f);
        uvs[2] = new Vector2(1f,0f);
        uvs[3]= new Vector2(1f,1f);

        int[] triangles = {
        1,3,2,
        2,0,1
    };

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uvs;

        return mesh;
    }

    public void OnStart()
    {
        mStarted = true;
        lineRender.enabled = true;
        meshRenderer.enabled = true;
    }

    public void OnEnd()
    {
        mStarted = false;
        lineRender.enabled = false;
        meshRenderer.enabled = false;
    }
}
