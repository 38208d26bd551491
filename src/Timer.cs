using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    private float seconds;
    private bool running;

    void Update() {
        if (this.running) {
            this.seconds += Time.deltaTime;
            this.GetComponent<Text> ().text = this.GetScore ().ToString ();
        }
    }

    public void StartTimer() {
        this.running = true;
    }

    public void StopTimer() {
        this.running = false;
    }

    public int GetScore() {
        return (int)this.seconds;
    }
}
