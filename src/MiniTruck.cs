using UnityEngine;
using System.Collections;

public class MiniTruck : MonoBehaviour {
    public Game game;
    public float jumpSpeed = 12.0f;
    public float gravity = 20.0f;
    public float targetX;
    public float stepLength = 1.0f;
    private Animator animator;
    private float roadY;
    private float verticalSpeed;
    private bool jumping;
    private bool held;

    /// <summary>
    /// Game calls it before the engine does; both runs find the truck on the road.
    /// </summary>
    public void Start() {
        this.animator = this.GetComponent<Animator> ();
        this.animator.speed = DataManager.GetMiniTruckAnimationSpeed ();
        this.roadY = this.transform.position.y;
    }

    void Update() {
        if (this.held || !this.jumping) {
            return;
        }
        this.verticalSpeed -= this.gravity * Time.deltaTime;
        float y = this.transform.position.y + this.verticalSpeed * Time.deltaTime;
        if (y <= this.roadY) {
            y = this.roadY;
            this.jumping = false;
        }
        this.SetY (y);
    }

    /// <summary>
    /// Jumps from the road; in the air it only lets go of a hold.
    /// </summary>
    public void OnTouch() {
        this.held = false;
        if (!this.jumping) {
            this.jumping = true;
            this.verticalSpeed = this.jumpSpeed;
        }
    }

    public void DownStopped() {
        this.held = true;
        this.jumping = false;
        this.SetY (this.roadY);
    }

    /// <summary>
    /// Holds the truck at the top of a jump, where it starts to fall when let go.
    /// </summary>
    public void UpStopped() {
        this.held = true;
        this.jumping = true;
        this.verticalSpeed = 0;
        this.SetY (this.roadY + this.jumpSpeed * this.jumpSpeed / (2 * this.gravity));
    }

    /// <summary>
    /// One step of stepLength toward targetX, eased over a second of scaled time.
    /// </summary>
    public IEnumerator SmoothStepToTarget() {
        float startX = this.transform.position.x;
        float endX = System.Math.Min (startX + this.stepLength, this.targetX);
        for (float t = 0; t < 1; ) {
            t = System.Math.Min (t + Time.deltaTime, 1);
            float x = startX + (endX - startX) * t * t * (3 - 2 * t);
            this.transform.position = new Vector3 (x, this.transform.position.y, this.transform.position.z);
            yield return null;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        Enemy enemy = other.GetComponent<Enemy> ();
        if (enemy != null) {
            enemy.Stop ();
            this.game.StopGame ();
        }
    }

    private void SetY(float y) {
        this.transform.position = new Vector3 (this.transform.position.x, y, this.transform.position.z);
    }
}
