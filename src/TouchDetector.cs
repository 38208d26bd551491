using UnityEngine;

public class TouchDetector : MonoBehaviour {
    void Update() {
        if (Input.GetMouseButtonDown (0)) {
            this.GetComponent<Game> ().OnTouch ();
        }
    }
}
