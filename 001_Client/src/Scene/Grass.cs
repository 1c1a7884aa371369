using UnityEngine;

/// <summary>
/// 草脚本.
/// </summary>
namespace Cool
{
    public class Grass : MonoBehaviour
    {

        /// <summary>
        /// ID.
        /// </summary>
        [HideInInspector]
        int m_nGrassID;
        public int nGrassID { get { return m_nGrassID; } }

        // Use this for initialization
        void Start()
        {
            // Stays zero until Start runs, so nGrassID must not be read earlier.
            m_nGrassID = gameObject.GetInstanceID();
        }
    }
}
