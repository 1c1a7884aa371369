/*
 * Draws a flat sector on the XZ plane and rebuilds its mesh in Update only while shown and only
 * when the creator sees a large enough change in radius, start angle or sweep. The nested creator
 * places the sector's edge points on the perimeter of a unit square (x or z at ±1), not on a
 * circle. It adds the square's corners that the sweep passes, fans triangles out from the origin,
 * then scales by radius and offsets by meshCenter. The last mesh built is cached and handed back
 * each frame, and the old one is destroyed when it is replaced.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class RangeCreator : MonoBehaviour {
    public float radius;
    [Range(0.0f, 360.0f)]
    public float startAngleDegree;
    [Range(0.0f, 360.0f)]
    public float angleDegree;
    /// <summary>
    /// Scales the sweep difference in checkDiff before truncating to int; with 1000, a sweep change
    /// under 0.001 degree does not rebuild.
    /// </summary>
    public int angleDegreePrecision = 1000;
    /// <summary>
    /// Scales the radius difference in checkDiff the same way; with 1000, a radius change of 0.0005
    /// gives 0.5, truncates to 0, and keeps the cached mesh.
    /// </summary>
    public int radiusPrecision = 1000;
    /// <summary>
    /// Added to every vertex after scaling by radius, so it shifts the whole sector, apex included,
    /// in local space.
    /// </summary>
    public Vector3 meshCenter = new Vector3(0.15f, 1.0f, 0.0f);
    MeshFilter meshFilter;
    MeshRenderer meshRenderer;

    private bool _bShow = true;
    /// <summary>
    /// The setter also toggles the renderer, and while the value is false Update skips rebuilding.
    /// The renderer is found in Awake, so a value set before Awake only affects rebuilding.
    /// </summary>
    public bool bShow { 
        get { return _bShow; }
        set { 
            _bShow = value;
            if(meshRenderer != null)
                meshRenderer.enabled = value;
        } 
    }
    /// <summary>
    /// One creator per component, so the cached mesh and the last-built values belong to this
    /// component alone.
    /// </summary>
    SectorMeshCreator creator = new SectorMeshCreator();

    [ExecuteInEditMode]
    void Awake() {
        meshFilter = base.GetComponent<MeshFilter>();
        meshRenderer = base.GetComponent<MeshRenderer>();
    }
    // Update is called once per frame
    void Update () {
        if (!bShow)
        {
            return;
        }
        // Assigned every frame, but it is usually the same cached mesh because CreateMesh rebuilds
        // only on a detected change.
        meshFilter.mesh = creator.CreateMesh(radius, startAngleDegree, angleDegree, angleDegreePrecision, radiusPrecision, meshCenter);
    }
    /// <summary>
    /// Holds the values of the last mesh built so repeated calls with near-equal inputs return the
    /// same mesh.
    /// </summary>
    private class SectorMeshCreator {
        /// <summary>
        /// These three start at 0 and are updated only after a successful rebuild, so checkDiff
        /// always compares against the last mesh actually built.
        /// </summary>
        float radius;
        float startAngleDegree;
        float angleDegree;
        Mesh cacheMesh;
        public SectorMeshCreator() {

        }
        /// <summary>
        /// Rebuilds only when checkDiff reports a change. If every input still matches the stored
        /// values on the first call, cacheMesh is still null and null is returned.
        /// </summary>
        public Mesh CreateMesh(float radius, float startAngleDegree, float angleDegree, int angleDegreePrecision, int radiusPrecision, Vector3 meshCenter) {
            if (checkDiff(radius, startAngleDegree, angleDegree, angleDegreePrecision, radiusPrecision)) {
                Mesh nowMesh = Create(radius, startAngleDegree, angleDegree, meshCenter);
                if (nowMesh != null) {
                    // Frees the previous mesh before the cache is replaced so that meshes are not
                    // kept around across rebuilds.
                    Destroy(cacheMesh);
                    cacheMesh = nowMesh;
                    this.radius = radius;
                    this.startAngleDegree = startAngleDegree;
                    this.angleDegree = angleDegree;
                }
            }
            return cacheMesh;
        }
        /// <summary>
        /// Maps an angle to the point where its ray meets the square with corners at (±1, 0, ±1),
        /// choosing the side by 90-degree sectors centred on each axis. For example, 30 gives (1,
        /// 0, tan 30) = (1, 0, 0.577), and 60 gives (1/tan 60, 0, 1) = (0.577, 0, 1).
        /// </summary>
        Vector3 CalcPoint(float angle, Vector3 meshCenter) {
            angle %= 360;
            if(angle == 0) {
                return new Vector3(1, 0, 0);
            } else if(angle == 180) {
                return new Vector3(-1, 0, 0);
            } else if(angle > 315 || angle <= 45) {
                return new Vector3(1, 0, Mathf.Tan(Mathf.Deg2Rad * angle));
            } else if (angle > 45 && angle <= 135) {
                return new Vector3(1/Mathf.Tan(Mathf.Deg2Rad * angle), 0, 1);
            } else if (angle > 135 && angle <= 225) {
                return new Vector3(-1, 0, -Mathf.Tan(Mathf.Deg2Rad * angle));
            } else {
                return new Vector3(-1/Mathf.Tan(Mathf.Deg2Rad * angle), 0, -1);
            }
        }

        Mesh Create(float radius, float startAngleDegree, float angleDegree, Vector3 meshCenter) {
            // A start of 360 is treated as 0 so the corner tests below, which compare against
            // 45..315, see it as the start of the circle.
            if(startAngleDegree == 360) {
                startAngleDegree = 0;
            }
            Mesh returnMesh = new Mesh();
            List<Vector3> vertices = new List<Vector3>();
            // Vertex 0 is the apex that every triangle shares in the fan below.
            vertices.Add(new Vector3(0,0,0));
            vertices.Add(CalcPoint(startAngleDegree, meshCenter));
            // 添加边界点
            float[] angleSection = new float[] { 45.0f, 135.0f, 225.0f, 315.0f };
            // Corner points of the unit square, each paired by index with the angle in
            // angleSection where the edge points turn that corner.
            Vector3[] exPoints = new Vector3[] { new Vector3(1, 0, 1), new Vector3(-1, 0, 1), new Vector3(-1, 0, -1), new Vector3(1, 0, -1) };
            // Adds each corner that lies strictly after the start and strictly inside the sweep,
            // in increasing angle order, so the perimeter stays ordered.
            for (int i = 0; i < angleSection.Length; ++i) {
                if(startAngleDegree < angleSection[i] && (angleSection[i] - startAngleDegree) < angleDegree) {
                    vertices.Add(exPoints[i]);
                }
            }
            // Repeats the test with corners shifted by 360 to catch sweeps that wrap past 360. For
            // example, start 300 with sweep 120 adds (1,0,-1) from the first loop (315-300=15) and
            // (1,0,1) from this one (405-300=105), and the end point is CalcPoint(420) = (0.577,
            // 0, 1).
            for (int i = 0; i < angleSection.Length; ++i) {
                if (startAngleDegree < (angleSection[i] + 360) && (angleSection[i] + 360 - startAngleDegree) < angleDegree) {
                    vertices.Add(exPoints[i]);
                }
            }

            // The end edge point comes last, so the vertex list runs apex, start, corners, end.
            vertices.Add(CalcPoint(startAngleDegree + angleDegree, meshCenter));

            Vector3[] endVertices = new Vector3[vertices.Count];
            Vector2[] endUvs = new Vector2[endVertices.Length];
            for (int i = 0; i < endVertices.Length; ++i) {
                endVertices[i] = vertices[i];
                // Scaling uses the unscaled square point, so the sector's straight sides reach
                // radius only along the axes and reach radius times the square root of 2 at the
                // corners.
                endVertices[i] *= radius;
                endVertices[i] += meshCenter;

                // UVs come from the unscaled point, mapping -1..1 to 0..1. For example, x = -1
                // gives u = 0 and x = 1 gives u = 1, so the texture fits the square whatever the
                // radius.
                endUvs[i] = new Vector2(vertices[i].x * 0.5f + 0.5f, vertices[i].z * 0.5f + 0.5f);
            }
            // A fan over n vertices has n-2 triangles. The example above has 5 vertices, giving 3
            // triangles and 9 indices.
            int[] triangles = new int[(endVertices.Length - 2) * 3];
            // Triangle k is (0, k+1, k). That winding order decides which side of the sector faces
            // the camera.
            for (int vertexIndex = 0, triangleIndex = 1; vertexIndex < triangles.Length; vertexIndex += 3, ++triangleIndex) {
                triangles[vertexIndex] = 0;
                triangles[vertexIndex + 2] = triangleIndex;
                triangles[vertexIndex + 1] = triangleIndex + 1;
            }
            returnMesh.vertices = endVertices;
            returnMesh.triangles = triangles;
            returnMesh.uv = endUvs;

            return returnMesh;
        }
        /// <summary>
        /// The start-angle difference is truncated without a precision factor, so changes under one
        /// whole degree are ignored, while sweep and radius differences are first multiplied by
        /// their precision.
        /// </summary>
        bool checkDiff(float radius, float startAngleDegree, float angleDegree, int angleDegreePrecision, int radiusPrecision) {
            return (int)(startAngleDegree - this.startAngleDegree) != 0 || (int)((angleDegree - this.angleDegree) * angleDegreePrecision) != 0 || (int)((radius - this.radius) * radiusPrecision) != 0;
        }

    }
}
