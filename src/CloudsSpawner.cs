/*
 * Spawns a randomly chosen cloud prefab every rateSpawn seconds, at this spawner's x and a random
 * height between 1 and 4. Game moves the spawner to its start x through SetInitialXPosition.
 */
using UnityEngine;

public class CloudsSpawner : MonoBehaviour {
    public GameObject [] clouds;
    public float rateSpawn;
    private float currentTime;

    private int cloudNumber;
    private float initialYPosition;

    // Update is called once per frame
    void Update () {
        this.currentTime += Time.deltaTime;
        // Resetting to zero instead of subtracting rateSpawn drops any overshoot, so each gap can
        // be slightly longer than rateSpawn.
        if (this.currentTime >= this.rateSpawn) {
            this.currentTime = 0;
            this.CreateCloud ();
        }
    }

    void CreateCloud() {
        this.initialYPosition = UnityEngine.Random.Range (1.0f, 4.0f);
        // The integer Range excludes its upper bound, so only clouds 0 to 2 are used.
        this.cloudNumber = UnityEngine.Random.Range (0, 3);

        GameObject obj = Instantiate (this.clouds [this.cloudNumber]);
        obj.transform.position = new Vector3 (transform.position.x, this.initialYPosition, obj.transform.position.z);
    }

    public void SetInitialXPosition(float value){
        this.transform.position = new Vector3 (value, this.transform.position.y);
    }
}
