using UnityEngine;

// The rival ghost, replaying a recorded run.
public class Clone : MonoBehaviour
{
    public GameObject model; // Inactive until AppearClone
    public Vector3[] positions;
    private int frame = -1;

    public void AppearClone() {
        model.SetActive(true);
        frame = 0;
    }

    void Update() {
        // One recorded position a frame, stopping at the last.
        if (frame >= 0 && frame < positions.Length) {
            model.transform.position = positions[frame++];
        }
    }
}
