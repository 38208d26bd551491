/*
 * Spawns one enemy prefab every rateSpawn seconds at this spawner's x, picked from two random
 * numbers. Sometimes a fake sign or decoration object is spawned alongside it. Every spawn takes
 * its speed from DataManager, and the next interval is recomputed after each spawn. The interval
 * is longer after a TUNNEL-tagged object.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
    public GameObject [] enemies;
    public float rateSpawn;
    private float currentTime;

    /// <summary>
    /// Indices into enemies, used by CreateEnemy and CreateFakeEnemy.
    /// </summary>
    private const int MANHOLE = 0;
    private const int BIRD = 1;
    private const int TUNNEL = 2;
    private const int CAR = 3;
    private const int SIGN = 4;
    private const int SEMAPHORE = 5;
    private const int FAKE_SIGN = 6;
    private const int DECORATION_OBJECT = 7;

    void Start() {
        // This replaces the Inspector value with the current level's interval.
        this.rateSpawn = DataManager.GetRateSpawn ();
    }

    // Update is called once per frame
    void Update () {
        this.currentTime += Time.deltaTime;
        if (this.currentTime >= this.rateSpawn) {
            this.currentTime = 0;
            this.CreateEnemy ();
        }
    }

    void CreateEnemy() {
        GameObject obj;
        int enemyNumber = 0;

        // x1 is 1 to 10 and x2 is 0 or 1, since upper bounds are exclusive. With x2 = 0, x1 of 4
        // to 10 gives a car and 1 to 3 gives a manhole. A manhole also brings a fake sign when x1
        // = 1, or a decoration when x1 is 2 or 3. With x2 = 1, x1 of 6 to 10 gives a sign, 4 to 5
        // a bird, 2 to 3 a semaphore and 1 a tunnel.
        int x1 = UnityEngine.Random.Range (1, 11);
        int x2 = UnityEngine.Random.Range (0, 2);

        if (x2 == 0) {
            if (x1 > 3) {
                enemyNumber = CAR;
            }
            else {
                enemyNumber = MANHOLE;
            }

            if (x1 == 1) {
                this.CreateFakeEnemy (FAKE_SIGN);
            }
            else if (x1 <= 3) {
                this.CreateFakeEnemy (DECORATION_OBJECT);
            }
        }
        else {
            if (x1 > 5) {
                enemyNumber = SIGN;
            }
            else if (x1 == 4 || x1 == 5) {
                enemyNumber = BIRD;
            }
            else if (x1 == 2 || x1 == 3) {
                enemyNumber = SEMAPHORE;
            }
            else {
                enemyNumber = TUNNEL;
            }
        }

        obj = Instantiate (this.enemies [enemyNumber]);
        // Only x comes from the spawner; y and z keep the prefab's own values.
        obj.transform.position = new Vector3 (transform.position.x, obj.transform.position.y, obj.transform.position.z);
        // This runs right after Instantiate and before the new enemy's Start, so a rigidbody
        // enemy's starting velocity uses this speed.
        obj.GetComponent<Enemy>().SetSpeed(DataManager.GetSpeedLevel());

        // The tag is checked, not enemyNumber. A tagged object waits the longer large-object
        // interval and is shifted along +x by the level offset.
        if (obj.CompareTag ("TUNNEL")) {
            this.rateSpawn = DataManager.GetRateSpawnForLargeObject ();
            obj.transform.position += DataManager.GetPositionForLargeObject();
        } else {
            this.rateSpawn = DataManager.GetRateSpawn ();
        }

    }

    void CreateFakeEnemy(int type) {
        GameObject obj = Instantiate (this.enemies [type]);
        if (type == DECORATION_OBJECT) {
            // Places the decoration three sprite widths beyond the spawner's x.
            obj.transform.position = new Vector3 (transform.position.x + (obj.GetComponent<SpriteRenderer>().bounds.size.x * 3), obj.transform.position.y, obj.transform.position.z);
        } else {
            obj.transform.position = new Vector3 (transform.position.x, obj.transform.position.y, obj.transform.position.z);
        }
        obj.GetComponent<Enemy>().SetSpeed(DataManager.GetSpeedLevel());
    }

    public void SetInitialXPosition(float value){
        this.transform.position = new Vector3 (value, this.transform.position.y);
    }
}
