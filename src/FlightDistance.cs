/// <summary>
/// Writes Global.FlyDistance, rounded down, into the attached text mesh, committing only on frames
/// where the value differs from the last one written.
/// </summary>
public class FlightDistance : UnityEngine.MonoBehaviour {
    private tk2dTextMesh label;
    private float oldDist = -1;

    void Start() {
        label = GetComponent<tk2dTextMesh>();
        oldDist = -1;
    }

    void Update() {
        if (oldDist == Global.FlyDistance) {
            return;
        }

        label.text = string.Format("{0}", UnityEngine.Mathf.Floor(Global.FlyDistance));
        label.Commit();
        oldDist = Global.FlyDistance;
    }
}
