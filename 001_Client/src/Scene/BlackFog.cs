/*
 * Fog of war over a grid of square cells of size len laid across the map. On each Breath tick,
 * rays cast from the viewed fighter's cell light cells in data; curData eases toward data, and
 * data fades back to BlackFogDefaultValue, so areas left behind darken gradually. Three obstacle
 * grids, filled through SetObstacle, stop or shorten rays, and cells shadowed by short obstacles
 * are collected in shortPoints for the latest spot only. BlackFogUsingImage chooses whether the
 * window around the camera's view centre is drawn as a quad-per-cell mesh whose second UV channel
 * carries fog or as a texture on one quad; the visibility queries read data and shortPoints.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace Cool
{
    public class BlackFog : CompBase
    {
        /// <summary>
        /// Normal cells stop a ray; Range cells stop it only beyond rangeObstacleRange; Short cells
        /// let it pass but hide the next shortObstacleRange of its length.
        /// </summary>
        public enum ObstacleType
        {
            Normal,
            Range,
            Short
        }

        public int width = 64;//模型的长
        public int height = 64;//模型的宽
        public int viewWidth = 30;//视野框长度
        public int viewHeight = 20;//视野框宽度

        public float len = 1f;//每一格的长度

        public int rayCount = 72;//平均射出多少条光线
        public byte dirtyFrame = 1;

        public float shortObstacleRange = 2f;
        public float rangeObstacleRange = 5f;

        /// <summary>
        /// All grids are indexed [x, z] in cells and sized width by height in Init.
        /// </summary>
        private bool[,] obstacleMap;
        private bool[,] shortObstacleMap;
        private bool[,] rangeObstacleMap;
        private byte[,] dirtyMap;

        private GameObject[,] m_aCellGO = null;
        private bool m_bEnableDebug = false;
        private GameObject m_DebugRoot = null;

        private static readonly Vector3 deltaPosition = Vector3.up * 1000;
        public const float SpotTime = 1;

        /// <summary>
        /// data is the target brightness set by rays and decayed each tick; curData trails it
        /// smoothly and is what Get and the drawing read.
        /// </summary>
        private float[,] data;
        private float[,] curData;
        private float[,] oldData;
        public float viewLengthExtent;
        public float viewWidthExtent;
        public float viewDelta;

        private int meshX, meshZ;

        /// <summary>
        /// Filled once by BuildMesh; drawBlackFogForRT then rewrites fog in place, which relies on
        /// its length and order matching the mesh.
        /// </summary>
        private List<Vector3> vert = new List<Vector3>();
        private List<Vector3> uv = new List<Vector3>();
        private List<Vector2> fog = new List<Vector2>();
        private List<int> tri = new List<int>();

        private Mesh mesh;
        private bool everInitObstacleMap = false;
        private int mask;

        private GameObject meshObject;

        private Camera blackfogCamera;
        private GameObject blackfogCanvas;
        private Texture2D targetTexture;

        private GameTimer m_Timer = new GameTimer(0.05f, true);

        private float m_MapHeight;
        private float m_MapX;//地图左下角
        private float m_MapZ;

        public bool enableDebug
        {
            get { return m_bEnableDebug; }
            set
            {
            }
        }

        /// <summary>
        /// Squared so RaycastOne can compare it with a squared cell distance without taking a root.
        /// </summary>
        public float rangeObstacleRangeSq { get { return rangeObstacleRange * rangeObstacleRange; } }

        private List<Vector2i> shortPoints = new List<Vector2i>();

        /// <summary>
        /// Must run before the other methods, since it sizes every grid from the map and builds the
        /// mesh. Example: len 1 and mapWidth 100.3 give width 101, and the view window is
        /// ceil(30/len) by ceil(20/len) cells, 30 by 20 at len 1. The BlackFog root and its Mesh,
        /// BlackFogCamera and Canvas children are looked up by name in the scene.
        /// </summary>
        public void Init(float mapWidth, float mapLength, float mapHeight, float mapX, float mapZ)
        {
            m_MapX = mapX;
            m_MapZ = mapZ;
            viewWidth = (int)System.Math.Ceiling(30f / len);
            viewHeight = (int)System.Math.Ceiling(20f / len);
            width = Mathf.CeilToInt(mapWidth / len);
            height = Mathf.CeilToInt(mapLength / len);

            m_MapHeight = mapHeight;

            rangeObstacleRange = GlobalGameData.Inst.RangeObstacleRange;

            data = new float[width, height];
            curData = new float[width, height];
            oldData = new float[width, height];
            obstacleMap = new bool[width, height];
            shortObstacleMap = new bool[width, height];
            dirtyMap = new byte[width, height];
            rangeObstacleMap = new bool[width, height];

            mask = LayerMask.GetMask("BlockEnv");

            Transform blackFogRoot = GameObject.Find("Main/BlackFog").transform;

            meshObject = blackFogRoot.Find("Mesh").gameObject;
            meshObject.transform.position = new Vector3(meshObject.transform.position.x, mapHeight, meshObject.transform.position.z);

            blackfogCamera = blackFogRoot.Find("BlackFogCamera").GetComponent<Camera>();
            // Camera and canvas start inactive; OnSceneActive switches the camera on in mesh mode.
            blackfogCamera.gameObject.SetActive(false);
            blackfogCanvas = blackFogRoot.Find("Canvas").gameObject;
            blackfogCanvas.SetActive(false);

            if (DebugParams.Inst.BlackFogUsingImage)
            {
                BuildMeshUsingImage();
            }
            else
            {
                BuildMesh();
            }
        }

        public void OnSceneActive()
        {
            meshObject.SetActive(true);
            if (!DebugParams.Inst.BlackFogUsingImage)
            {
                blackfogCamera.gameObject.SetActive(true);
                blackfogCanvas.SetActive(false);
            }
        }

        public void OnFightSceneShutdown()
        {
            meshObject.SetActive(false);
            if (!DebugParams.Inst.BlackFogUsingImage)
            {
                blackfogCamera.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runtime-created Mesh, Material and Texture2D objects are Unity assets that have to be
        /// destroyed explicitly.
        /// </summary>
        public override void Shutdown()
        {
            if (mesh)
            {
                GameObject.Destroy(mesh);
                GameObject.Destroy(meshObject.GetComponent<MeshRenderer>().material);
                meshObject = null;
                mesh = null;
            }
            if (targetTexture != null)
            {
                GameObject.Destroy(targetTexture);
                targetTexture = null;
            }
        }

        /// <summary>
        /// Floors the offset from the map's lower-left corner. Example: m_MapX -50, len 1 and x 3.7
        /// give cell 53; positions outside the map give indices below 0 or past the grid, which
        /// callers must check.
        /// </summary>
        public Vector2i WorldSpaceToFogSpace(float x, float z)
        {
            return new Vector2i(Mathf.FloorToInt((x - m_MapX) / len), Mathf.FloorToInt((z - m_MapZ) / len));
        }

        /// <summary>
        /// Returns the cell centre: cell 53 with m_MapX -50 and len 1 gives 3.5.
        /// </summary>
        public Vector2 FogSpaceToWorldSpace(int x, int z)
        {
            return new Vector2(x * len + m_MapX + 0.5f * len, z * len + m_MapZ + 0.5f * len);
        }

        /// <summary>
        /// Writes outside the grid are ignored; values are clamped to BlackFogDefaultValue..1 and
        /// the cell is stamped in dirtyMap.
        /// </summary>
        public void Set(int x, int z, float value)
        {
            if (x >= 0 && z >= 0 && x < width && z < height)
            {
                data[x, z] = Mathf.Clamp(value, DebugParams.Inst.BlackFogDefaultValue, 1);
                dirtyMap[x, z] = dirtyFrame;
            }
        }

        /// <summary>
        /// Cells outside the grid read as 0, which lets mesh and texture drawing sample past the
        /// edges.
        /// </summary>
        public float Get(int x, int z)
        {
            return (x >= 0 && z >= 0 && x < width && z < height) ? curData[x, z] : 0;
        }

        private float GetRealValue(int x, int z)
        {
            return (x >= 0 && z >= 0 && x < width && z < height) ? data[x, z] : 0;
        }

        public float GetOld(int x, int z)
        {
            return (x >= 0 && z >= 0 && x < width && z < height) ? oldData[x, z] : 0;
        }

        public bool ContainShortPoint(Vector2i point)
        {
            return shortPoints.Contains(point);
        }

        /// <summary>
        /// shortPoints is cleared first so it only ever holds the shadow of this spot; the start
        /// cell is clamped into the grid.
        /// </summary>
        public void SpotAt(Vector3 pos, float degree, float range)
        {
            Vector2i pst = WorldSpaceToFogSpace(pos.x, pos.z);

            int fogX = pst.x;
            int fogZ = pst.y;

            shortPoints.Clear();
            Raycast(Mathf.Clamp(fogX, 0, width - 1), Mathf.Clamp(fogZ, 0, height - 1), rayCount, range);
        }


        /// <summary>
        /// Doubles the smoothed value and caps it at 1, so 0.3 becomes 0.6 and 0.7 becomes 1.
        /// </summary>
        float GetValue(int x, int z)
        {
            float value = Get(x, z);
            return Mathf.Min(1, value * 0.5f * 2 * 2);
        }

        /// <summary>
        /// Each cell gets four unshared vertices so every corner can carry its own fog value.
        /// Corners go (x,z), (x,z+1), (x+1,z+1), (x+1,z), the same order drawBlackFogForRT writes.
        /// UV channel 0 holds the corner's local position in xy and fog in z, and channel 1 holds
        /// fog in x.
        /// </summary>
        void BuildMesh()
        {
            mesh = new Mesh();
            meshObject.GetComponent<MeshFilter>().mesh = mesh;

            for (int i = 0; i < viewWidth; i++)
            {
                for (int j = 0; j < viewHeight; j++)
                {
                    float px = i * len;
                    float px2 = px + len;
                    float pz = j * len;
                    float pz2 = pz + len;

                    vert.Add(new Vector3(px, 0, pz));
                    vert.Add(new Vector3(px, 0, pz2));
                    vert.Add(new Vector3(px2, 0, pz2));
                    vert.Add(new Vector3(px2, 0, pz));

                    uv.Add(new Vector3(0, 0, GetValue(i, j)));
                    uv.Add(new Vector3(0, 1, GetValue(i, j + 1)));
                    uv.Add(new Vector3(1, 1, GetValue(i + 1, j + 1)));
                    uv.Add(new Vector3(1, 0, GetValue(i + 1, j)));

                    fog.Add(new Vector2(GetValue(i, j), 0));
                    fog.Add(new Vector2(GetValue(i, j + 1), 0));
                    fog.Add(new Vector2(GetValue(i + 1, j + 1), 0));
                    fog.Add(new Vector2(GetValue(i + 1, j), 0));
                }
            }
            // Two triangles per quad, (0,1,2) and (2,3,0), counted from the quad's first vertex.
            for (int q = 0; q < vert.Count / 4; q++)
            {
                int x = q * 4;
                tri.Add(x);
                tri.Add(x + 1);
                tri.Add(x + 2);
                tri.Add(x + 2);
                tri.Add(x + 3);
                tri.Add(x);
            }
            mesh.SetVertices(vert);
            mesh.SetUVs(0, uv);
            mesh.SetUVs(1, fog);
            mesh.SetTriangles(tri, 0);
        }

        /// <summary>
        /// One quad spans the whole view window, and a viewWidth by viewHeight texture supplies one
        /// pixel per cell; trilinear filtering blends neighbouring cells.
        /// </summary>
        void BuildMeshUsingImage()
        {
            mesh = new Mesh();
            mesh.vertices = new Vector3[4] { new Vector3(0, 0, 0), new Vector3(0, 0, viewHeight * len), new Vector3(viewWidth * len, 0, viewHeight * len), new Vector3(viewWidth * len, 0, 0) };
            mesh.uv = new Vector2[4] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            mesh.triangles = new int[6] { 0, 1, 2, 2, 3, 0 };

            meshObject.GetComponent<MeshFilter>().mesh = mesh;

            Material mat = null;
            mat = new Material(ShaderManager.Instance.FindShader("Custom/BlackFog"));

            meshObject.GetComponent<MeshRenderer>().material = mat;

            targetTexture = new Texture2D(viewWidth, viewHeight, TextureFormat.ARGB32, false);
            targetTexture.filterMode = FilterMode.Trilinear;
            meshObject.GetComponent<MeshRenderer>().material.mainTexture = targetTexture;
        }

        /// <summary>
        /// Points outside the grid are ignored; a cell can carry more than one obstacle type if it
        /// is set several times.
        /// </summary>
        public void SetObstacle(Vector3 point, ObstacleType type)
        {
            Vector2i fogPoint = WorldSpaceToFogSpace(point.x, point.z);
            if (fogPoint.x >= 0 && fogPoint.y >= 0 && fogPoint.x < width && fogPoint.y < height)
            {
                if (type == ObstacleType.Normal)
                    obstacleMap[fogPoint.x, fogPoint.y] = true;
                else if (type == ObstacleType.Range)
                    rangeObstacleMap[fogPoint.x, fogPoint.y] = true;
                else if (type == ObstacleType.Short)
                    shortObstacleMap[fogPoint.x, fogPoint.y] = true;
            }
        }

        public void SetObstacle(Vector3 point)
        {
            SetObstacle(point, ObstacleType.Normal);
        }

        public void SetRangeObstacle(Vector3 point)
        {
            SetObstacle(point, ObstacleType.Range);
        }

        public void SetShortObstacle(Vector3 point)
        {
            SetObstacle(point, ObstacleType.Short);
        }

        /// <summary>
        /// Work happens only when m_Timer has passed, and stops if there is no viewed fighter.
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            if (m_Timer.bIsPassed)
            {
                m_Timer.Reset();

                Fighter self = Helper.CurrViewFighter;
                if (self == null) return;

                Vector3 viewCenter = Main.Inst.ClientWorld.CameraControl.viewCenter;
                Vector2i centerPos = WorldSpaceToFogSpace(viewCenter.x, viewCenter.z);

                // Casting from GetSuitPos lets a fighter standing on an obstacle cell still cast
                // from a free neighbour. The range is converted to cells, so BlackFogRange 12 with
                // len 1 gives 12.
                Vector3 pos = GetSuitPos(self.Position.ToUVector3());
                SpotAt(pos, 0, (int)System.Math.Ceiling(GlobalGameData.Inst.BlackFogRange / len));
                for (int i = Mathf.Max(0, centerPos.x - viewWidth); i < Mathf.Min(width, centerPos.x + viewWidth); i++)
                {
                    for (int j = Mathf.Max(0, centerPos.y - viewHeight / 2); j < Mathf.Min(height, centerPos.y + viewHeight); j++)
                    {
                        // 视野收缩
                        if (curData[i, j] != data[i, j])
                        {
                            // curData moves an eighth of the way toward data each tick and snaps
                            // to it once within 0.05; from 0 toward 1 it goes 0.125, then 0.234.
                            curData[i, j] = Mathf.Lerp(curData[i, j], data[i, j], 0.125f);
                            if (Mathf.Abs(curData[i, j] - data[i, j]) < 0.05f)
                            {
                                curData[i, j] = data[i, j];
                            }
                        }
                        // data then fades by 0.05 per tick down to BlackFogDefaultValue. With a
                        // default of 0, a cell lit to 1 and never relit reaches it after 20 ticks.
                        // curData was eased first, so it chases the value spotted this tick.
                        if (data[i, j] > DebugParams.Inst.BlackFogDefaultValue)
                        {
                            data[i, j] = Mathf.Max(0, data[i, j] - 0.05f);
                        }
                        else
                        {
                            data[i, j] = DebugParams.Inst.BlackFogDefaultValue;
                        }
                    }
                }

                // Lower-left cell of the drawn window, half the window size back from the view
                // centre.
                meshX = centerPos.x - viewWidth / 2;
                meshZ = centerPos.y - viewHeight / 2;
                if (DebugParams.Inst.BlackFogUsingImage)
                {
                    drawBlackFogForImage(meshX, meshZ);
                }
                else
                {
                    drawBlackFogForRT(meshX, meshZ);
                }
            }
        }

        /// <summary>
        /// Writes undoubled curData into every channel of the window texture; Apply uploads the
        /// pixels.
        /// </summary>
        private void drawBlackFogForImage(int meshX, int meshZ)
        {
            Vector2 pos = FogSpaceToWorldSpace(meshX, meshZ);

            meshObject.transform.localPosition = new Vector3(pos.x - len, meshObject.transform.localPosition.y, pos.y - len);
            for (int i = 0; i < viewWidth; i++)
            {
                for (int j = 0; j < viewHeight; j++)
                {
                    float value = Get(i + meshX, j + meshZ);
                    targetTexture.SetPixel(i, j, new Color(value, value, value, value));
                }
            }
            targetTexture.Apply();
        }

        private void drawBlackFogForRT(int meshX, int meshZ)
        {
            Vector2 pos = FogSpaceToWorldSpace(meshX, meshZ);

            // Mesh mode needs BuildMesh to have run, because fog is overwritten by index rather
            // than rebuilt.
            meshObject.transform.position = new Vector3(pos.x - len, m_MapHeight, pos.y - len);

            int idx = 0;
            for (int i = 0; i < viewWidth; i++)
            {
                for (int j = 0; j < viewHeight; j++)
                {
                    // idx walks the order BuildMesh used, four entries per cell and
                    // viewWidth*viewHeight*4 in all.
                    fog[idx++] = new Vector2(GetValue(i + meshX, j + meshZ), 0);
                    fog[idx++] = new Vector2(GetValue(i + meshX, j + meshZ + 1), 0);
                    fog[idx++] = new Vector2(GetValue(i + meshX + 1, j + meshZ + 1), 0);
                    fog[idx++] = new Vector2(GetValue(i + meshX + 1, j + meshZ), 0);
                }
            }

            mesh.SetUVs(1, fog);

            // The fog camera copies the main camera's position, rotation and field of view on
            // every draw.
            blackfogCamera.transform.position = Camera.main.transform.position;
            blackfogCamera.transform.localEulerAngles = Camera.main.transform.localEulerAngles;
            blackfogCamera.fieldOfView = Camera.main.fieldOfView;
        }

        /// <summary>
        /// Returns early if the centre is off the grid; otherwise it casts rayCount rays evenly
        /// around the circle, so 72 gives one every 5 degrees. The 0.001 radian offset keeps rays
        /// off the exact axis angles.
        /// </summary>
        void Raycast(int cX, int cZ, int rayCount, float range)
        {
            if (cX < 0 || cZ < 0 || cX >= width || cZ >= height) return;
            float delta = Mathf.PI * 2 / rayCount;
            for (int i = 0; i < rayCount; i++)
            {
                RaycastOne(cX, cZ, delta * i + 0.001f, range, true);
            }
        }

        /// <summary>
        /// 实施光线投射：从起点开始射出指定角度指定长度的光线，投射迷雾
        /// </summary>
        /// <param name="cX">起点X，单位为有效地图位置中的格子</param>
        /// <param name="cZ">起点Z</param>
        /// <param name="radian">射出角度，单位为弧度</param>
        /// <param name="range">射出光线长度</param>
        void RaycastOne(int cX, int cZ, float radian, float range, bool front)
        {
            // Grid traversal: addX and addZ are the ray lengths needed to cross one cell along x
            // or z. offsetX and offsetZ are the lengths from the start cell's centre to its first
            // x and z boundaries, 0.5/|cos| and 0.5/|sin| whichever way the ray points. Each step
            // moves into the neighbour across the nearer boundary, and cLen is the length
            // travelled to enter the current cell.
            float cos = Mathf.Cos(radian);
            float sin = Mathf.Sin(radian);
            int xOffset = (cos >= 0) ? 1 : -1;
            int zOffset = (sin >= 0) ? 1 : -1;
            float addX = xOffset / cos;
            float addZ = zOffset / sin;

            float offsetX = 0.5f / cos;
            float offsetZ = 0.5f / sin;
            if (offsetX < 0) offsetX = addX + offsetX;
            if (offsetZ < 0) offsetZ = addZ + offsetZ;

            int i = cX, j = cZ;
            float cLen = 0, cShortLen = 0;

            while (i >= 0 && j >= 0 && i < width && j < height)
            {
                // distLen is the squared cell distance over range squared, so 1 marks the edge of
                // the range.
                float distX = (i - cX) * (i - cX) + (j - cZ) * (j - cZ);
                float distLen = distX / range / range;

                // Inside a short obstacle's shadow the cell is recorded instead of lit. The short
                // obstacle cell itself is lit, because cShortLen is only extended after this
                // check.
                if (cLen < cShortLen)
                {
                    shortPoints.Add(new Vector2i(i, j));
                }
                else
                {
                    if (distLen <= 1)
                    {
                        // Brightness falls linearly with distance, and BlackFogTransit widens the
                        // fully lit core. Example: range 10, transit 0.2 and a cell 6 away give
                        // min(1.2 - 0.6, 1) = 0.6, while the start cell gives 1.
                        float value = 1 * Mathf.Min(1f + DebugParams.Inst.BlackFogTransit - Mathf.Sqrt(distLen), 1f); ;
                        Set(i, j, value);
                    }
                }

                // A normal obstacle cell is lit and then ends the ray, so walls show but nothing
                // behind them.
                if (obstacleMap[i, j])
                {
                    if (i == cX && j == cZ) break;
                    else break;
                }
                else if (rangeObstacleMap[i, j] && (i - cX) * (i - cX) + (j - cZ) * (j - cZ) >= rangeObstacleRangeSq) // 当前位置有range障碍且超过障碍距离
                {
                    // Range obstacles block only when at least rangeObstacleRange cells from the
                    // start, compared squared; nearer ones let the ray through.
                    break;
                }
                // 如果当前位置有short障碍则需要将本次射线影响到迷雾的距离标明
                else if (shortObstacleMap[i, j])
                {
                    // The shadow runs shortObstacleRange along the ray from where it entered the
                    // short obstacle, and a further short obstacle restarts it.
                    cShortLen = cLen + shortObstacleRange;
                }

                if (offsetX < offsetZ)
                {
                    cLen = offsetX;
                    offsetX += addX;
                    i += xOffset;
                }
                else
                {
                    cLen = offsetZ;
                    offsetZ += addZ;
                    j += zOffset;
                }
                // Stops once the travelled length reaches range, even if cells remain on the grid.
                if (cLen >= range)
                    break;
            }
        }

        void DrawDebugMesh(int cX, int cZ)
        {
            float minX = -width * 0.5f * len;
            float maxX = width * 0.5f * len;
            float minZ = -height * 0.5f * len;
            float maxZ = height * 0.5f * len;

            for (int i = 0; i <= width; i++)
            {
                Debug.DrawLine(new Vector3(minX + i * len, 0.2f, minZ), new Vector3(minX + i * len, 0.2f, maxZ));
            }
            for (int j = 0; j <= height; j++)
            {
                Debug.DrawLine(new Vector3(minX, 0.2f, minZ + j * len), new Vector3(maxX, 0.2f, minZ + j * len));
            }
        }

        /// <summary>
        /// True only when the fighter has no direct line of sight, stands on a cell with no live
        /// light, and that cell lay in the last spot's short-obstacle shadow; fighters off the grid
        /// give false.
        /// </summary>
        public bool IsPlayerUnderShortWall(Fighter fighter)
        {
            if (canSee(fighter)) return false;
            Vector2i pos = WorldSpaceToFogSpace(fighter.Position.x, fighter.Position.z);
            if (pos.x < 0 || pos.y < 0 || pos.x >= width || pos.y >= height) return false;
            return GetRealValue(pos.x, pos.y) <= DebugParams.Inst.BlackFogDefaultValue && ContainShortPoint(pos);
        }

        /// <summary>
        /// Positions off the grid read 0, so they count as visible only if BlackFogDefaultValue is
        /// below 0.
        /// </summary>
        public bool CheckPositionVisible(Vector3 pos)
        {
            var p = WorldSpaceToFogSpace(pos.x, pos.z);
            return GetRealValue(p.x, p.y) > DebugParams.Inst.BlackFogDefaultValue;
        }

        /// <summary>
        /// Visible by line of sight when within BlackFogRange and a physics ray from 0.3 above the
        /// local fighter on the BlockEnv layer hits nothing. The local fighter, or anyone while the
        /// local fighter is dead, is always seen.
        /// </summary>
        private bool canSee(Fighter fighter)
        {
            Fighter localPlayer = Helper.LocalFighter;
            if (fighter == localPlayer) return true;
            if (Helper.LocalFighter.dead) return true;

            Vector3 dir = (fighter.Position - localPlayer.Position).ToUVector3();
            float dist = dir.magnitude;
            if (dist >= GlobalGameData.Inst.BlackFogRange) return false;
            bool collide = Physics.Raycast(localPlayer.Position.ToUVector3() + new Vector3(0, 0.3f, 0), dir, dist, mask);
            if (collide == true) return false;
            return true;
        }

        /// <summary>
        /// Checks, in order, self, direct line of sight, then the fog cell under the fighter's
        /// suited position: either lit data, or an on-wall fighter inside the last short-obstacle
        /// shadow.
        /// </summary>
        public bool IsFighterVisibleToLocal(Fighter fighter)
        {
            Fighter localPlayer = Helper.LocalFighter;
            if (fighter == localPlayer) return true;
            if (canSee(fighter)) return true;
            bool isVisible = false;

            Vector3 pos = GetSuitPos(fighter.Position.ToUVector3());
            Vector2i fogPos = WorldSpaceToFogSpace(pos.x, pos.z);
            isVisible = GetRealValue(fogPos.x, fogPos.y) > DebugParams.Inst.BlackFogDefaultValue || fighter.fighterPostureState == PostureState.PS_IN_ONWALL && ContainShortPoint(fogPos);

            return isVisible;
        }

        /// <summary>
        /// Positions off the grid or on an obstacle-free cell come back unchanged. Otherwise it
        /// probes eight directions 45 degrees apart, starting at +z and turning toward +x, with
        /// 1-unit physics rays cast 1 unit above pos.
        /// </summary>
        public Vector3 GetSuitPos(Vector3 pos)
        {
            Vector2i posFog = WorldSpaceToFogSpace(pos.x, pos.z);
            if (posFog.x < 0 || posFog.y < 0 || posFog.x >= width || posFog.y >= height) return pos;
            if (!obstacleMap[posFog.x, posFog.y] && !shortObstacleMap[posFog.x, posFog.y] && !rangeObstacleMap[posFog.x, posFog.y]) return pos;
            List<KeyValuePair<int, float>> items = new List<KeyValuePair<int, float>>();
            for (int i = 0; i < 8; i++)
            {
                items.Add(new KeyValuePair<int, float>(i, 0));
            }
            //spot obstacle and keep free
            for (int i = 7; i >= 0; i--)
            {
                // Each blocked direction is removed, and the direction opposite it takes the hit
                // distance as its sort key. Removing from index 7 down keeps list indices equal to
                // keys for the removals still to come.
                float radian = Mathf.PI / 4 * i;
                Vector3 posDetect = pos + new Vector3(Mathf.Sin(radian), 0, Mathf.Cos(radian));
                RaycastHit rayhit;
                if (Physics.Raycast(new Ray(pos + Vector3.up, posDetect - pos), out rayhit, 1, mask))
                {
                    for (int k = items.Count - 1; k >= 0; k--)
                    {
                        if (items[k].Key == (i + 4) % 8)
                        {
                            items[k] = new KeyValuePair<int, float>(items[k].Key, rayhit.distance);
                            break;
                        }
                    }
                    items.RemoveAt(i);
                }
            }
            //sort
            items.Sort(delegate (KeyValuePair<int, float> lhs, KeyValuePair<int, float> rhs)
            {
                return lhs.Value.CompareTo(rhs.Value);
            }
            );
            // The first candidate whose neighbour cell 1 unit away is on the grid and free of all
            // three obstacle types wins. The result snaps to that cell's centre and keeps the
            // original height; if none qualifies, pos comes back unchanged.
            foreach (KeyValuePair<int, float> item in items)
            {
                float radian = Mathf.PI / 4 * item.Key;
                Vector3 posDetect = pos + new Vector3(Mathf.Sin(radian), 0, Mathf.Cos(radian));
                Vector2i posDetectFog = WorldSpaceToFogSpace(posDetect.x, posDetect.z);
                if (posDetectFog.x >= 0 && posDetectFog.y >= 0 && posDetectFog.x < width && posDetectFog.y < height && !obstacleMap[posDetectFog.x, posDetectFog.y] && !shortObstacleMap[posDetectFog.x, posDetectFog.y] && !rangeObstacleMap[posDetectFog.x, posDetectFog.y])
                {
                    Vector2 res = FogSpaceToWorldSpace(posDetectFog.x, posDetectFog.y);
                    return new Vector3(res.x, pos.y, res.y);
                }
            }
            return pos;
        }

    }
}
