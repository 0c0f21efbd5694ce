/*
 * Makes a mesh behave like a soft body. Every frame, each vertex is pulled back toward its rest
 * position by a damped spring. AddDeformingForce pushes vertices away from a point, with strength
 * falling off by distance. Update writes the moved vertices back and recalculates normals.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class MeshDeformer : MonoBehaviour
{
    Mesh deformingMesh;
    Vector3[] originalVertices, displacedVertices;
    Vector3[] vertexVelocities;
    float uniformScale = 1f;

    public float springForce = 2f;
    public float damping = 10f;

    // Start is called before the first frame update
    void Start()
    {
        // MeshFilter.mesh gives this object its own mesh instance, so the deformation doesn't
        // change the shared asset.
        deformingMesh = GetComponent<MeshFilter>().mesh;
        originalVertices = deformingMesh.vertices;
        displacedVertices = new Vector3[originalVertices.Length];
        for (int i = 0; i < originalVertices.Length; i++)
        {
            displacedVertices[i] = originalVertices[i];
        }
        vertexVelocities = new Vector3[originalVertices.Length];
    }

    // Update is called once per frame
    void Update()
    {
        uniformScale = transform.localScale.x;

        for (int i = 0; i < displacedVertices.Length; i++)
        {
            UpdateVertex(i);
        }

        deformingMesh.vertices = displacedVertices;
        deformingMesh.RecalculateNormals();
    }

    void UpdateVertex(int i)
    {
        Vector3 velocity = vertexVelocities[i];
        Vector3 displacement = displacedVertices[i] - originalVertices[i];
        displacement *= uniformScale;
        // Spring step: with a springForce of 2 and a displacement of 0.5, the velocity loses 1 ×
        // deltaTime toward the rest position.
        velocity -= displacement * springForce * Time.deltaTime;
        // Damping scales the velocity by 1 - damping·dt; with damping 10 at 60 fps, that is about
        // 0.83 per frame.
        velocity *= 1f - damping * Time.deltaTime;
        vertexVelocities[i] = velocity;
        // Displacement was measured in world scale, so dividing by the scale keeps the vertex
        // movement in local units.
        displacedVertices[i] += velocity * (Time.deltaTime / uniformScale);
    }

    public void AddDeformingForce(Vector3 point, float force)
    {
        // The vertices are stored in local space, so the hit point is converted to local space
        // before distances are taken.
        point = transform.InverseTransformPoint(point);
        for (int i = 0; i < displacedVertices.Length; i++)
        {
            AddForceToVertex(i, point, force);
        }
    }

    void AddForceToVertex(int i, Vector3 point, float force)
    {
        Vector3 pointToVertex = displacedVertices[i] - point;
        pointToVertex *= uniformScale;
        // The force falls off as 1/(1 + d²): a vertex 1 unit away gets half of it, and one 3 units
        // away gets a tenth.
        float attenuatedForce = force / (1f + pointToVertex.sqrMagnitude);
        float velocity = attenuatedForce * Time.deltaTime;
        vertexVelocities[i] += pointToVertex.normalized * velocity;
    }
}
