/*
 * Holds a scene's map area as read from the scene table and answers position and height queries
 * against it. Init gets the owning AbstractScene through GetMaster and copies the map's width,
 * length and corner position, so it must run before any getter. Every height is the corner's y, as
 * the map is treated as one flat plane.
 */
using Cool.CoolMath;

namespace Cool
{
    public class CMapDataComp : CompBase
    {
        private AbstractScene m_Scene;
        private config.scene.Map m_MapTblData;
        private Vector2 m_Size;
        private Vector3 m_Position;

        public CMapDataComp()
        {

        }

        public float GetTerrainHeight(Vector2 xz)
        {
            return GetTerrainHeight(xz.x, xz.y);
        }

        /// <summary>
        /// x and z are ignored: every point returns the corner's y.
        /// </summary>
        public float GetTerrainHeight(float x, float z)
        {
            return m_Position.y;
        }

        /// <summary>
        /// 取得地图的高度（地图是一个平面的）
        /// </summary>
        public float Height
        {
            get { return m_Position.y; }
        }

        public Vector3 GetPos(Vector2 xz)
        {
            return GetPos(xz.x, xz.y);
        }

        /// <summary>
        /// Same result as the Cool.CoolMath overload, for UnityEngine vectors.
        /// </summary>
        public UnityEngine.Vector3 GetPos(UnityEngine.Vector2 xz)
        {
            return new UnityEngine.Vector3(xz.x, GetTerrainHeight(xz.x, xz.y), xz.y);
        }

        public Vector3 GetPos(float x, float z)
        {
            return new Vector3(x, GetTerrainHeight(x, z), z);
        }

        /// <summary>
        /// 区域长宽
        /// </summary>
        public Vector2 Size
        {
            get { return m_Size; }
        }

        /// <summary>
        /// 区域左下角坐标
        /// </summary>
        public Vector3 Position
        {
            get { return m_Position; }
        }

        /// <summary>
        /// 区域中心点坐标
        /// </summary>
        public Vector3 Center
        {
            // The corner plus half of Size, laid in the x-z plane through Vector3XZ.
            get { return m_Position + (m_Size/2).Vector3XZ; }
        }

        public override void Init()
        {
            base.Init();

            m_Scene = GetMaster<AbstractScene>();
            m_MapTblData = m_Scene.SceneTblData.map;

            // Size holds the table's width first and its length second.
            m_Size = new Vector2(m_MapTblData.width, m_MapTblData.length);
            m_Position = new Vector3(m_MapTblData.pos.x, m_MapTblData.pos.y, m_MapTblData.pos.z);
        }
    }
}
