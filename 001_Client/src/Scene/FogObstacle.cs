/*
 * Registers fog obstacle points with the client world's BlackFog once at start, then removes
 * itself. It takes the first node named in ObstacleNodeNames, either this object or a direct
 * child, and pairs that node's children as start and end points. It hides those children and marks
 * points along each segment with this component's obstacle type.
 */
using UnityEngine;

namespace Cool
{
    public class FogObstacle : MonoBehaviour
    {
        public static readonly string[] ObstacleNodeNames = new string[] { "FogPoints", "FogRangePoints", "FogShortPoints" };
        public BlackFog.ObstacleType obstacleType;

        /// <summary>
        /// Every obstacle type except Short blocks rays.
        /// </summary>
        public bool BlockRay { get { return obstacleType != BlackFog.ObstacleType.Short; } }

        void Start()
        {
            foreach (var nodeName in ObstacleNodeNames)
            {
                Transform obstacleNode = null;

                if (transform.name == nodeName)
                {
                    obstacleNode = this.transform;
                }
                else
                {
                    obstacleNode = transform.Find(nodeName);
                }

                if (obstacleNode)
                {
                    SetObstaclePoints(obstacleNode);
                    break;
                }
            }


            // Only this component is destroyed; the GameObject stays.
            Destroy(this);
        }

        private void SetObstaclePoints(Transform node)
        {
            int childCount = node.childCount;

            // Children are paired in order, 0 with 1, 2 with 3, and so on; with an odd count the
            // last child is not used.
            for (int i = 0; i < childCount / 2; i++)
            {
                Transform start = node.GetChild(i * 2);
                Transform end = node.GetChild(i * 2 + 1);

                SetObstacleLine(start.position, end.position);

                start.gameObject.SetActive(false);
                end.gameObject.SetActive(false);

                SetObstacleLine(start.position, end.position);
            }
        }

        private void SetObstacleLine(Vector3 start, Vector3 end)
        {

            Vector3 dir = end - start;
            float length = dir.magnitude;

            // Samples about every 0.3 units: a 1-unit segment gives a count of 3, placing points
            // at 0, 1/3 and 2/3 of the way, plus the two ends set above.
            int count = Mathf.FloorToInt(length / 0.3f);

            var blackFog = Main.Inst.ClientWorld.BlackFog;
            blackFog.SetObstacle(start, obstacleType);
            blackFog.SetObstacle(end, obstacleType);

            if (count > 0)
            {
                Vector3 offsetDir = dir / count;
                for (int j = 0; j < count; j++)
                {
                    blackFog.SetObstacle(start + offsetDir * j, obstacleType);
                }
            }
        }
    }
}
