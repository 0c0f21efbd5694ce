/*
 * While the left button is held, a ray from the main camera through the cursor pushes any
 * MeshDeformer it hits. On the press frame only, it also plays a random clip from rnd.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MeshDeformerInput : MonoBehaviour
{
    public AudioSource audio;
    public AudioClip[] rnd;

    public float force = 10f;
    public float forceOffset = 0.1f;

    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            HandleInput();
        }
    }

    void HandleInput()
    {
        Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(inputRay, out hit))
        {
            MeshDeformer deformer = hit.collider.GetComponent<MeshDeformer>();
            if (deformer)
            {
                Vector3 point = hit.point;
                // Lifting the point slightly off the surface gives nearby vertices a direction to
                // be pushed away from.
                point += hit.normal * forceOffset;
                deformer.AddDeformingForce(point, force);

                if (Input.GetMouseButtonDown(0))
                {
                    // The integer Random.Range excludes its upper bound, so the index stays within
                    // rnd.
                    audio.clip = rnd[Random.Range(0, rnd.Length)];
                    audio.Play();
                }
            }
        }
    }
}
