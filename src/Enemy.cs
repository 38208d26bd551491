/*
 * Base mover for obstacles. With a Rigidbody2D, the object gets a constant velocity at start.
 * Without one, Update shifts it along -transform.right each frame until Stop clears shouldMove.
 * Either way, Unity destroys it once it leaves every camera's view.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public float speed;
    private Rigidbody2D rb;
    public bool shouldMove = true;
    private int direction = -1;

    protected virtual void Start () {
        this.rb = GetComponent<Rigidbody2D>();
        if (this.rb != null) {
            // direction defaults to -1, so speed 4.4 gives velocity (-4.4, 0).
            this.rb.velocity = new Vector2(this.speed * this.direction, 0);
        }
    }

    private void Update() {
        if (this.shouldMove && this.rb == null) {
            transform.position -= transform.right * Time.deltaTime * this.speed;
        }
    }

    public void SetDirection(int value){
        this.direction = value;
    }

    public void SetSpeed(float value) {
        this.speed = value;
    }

    public void Stop() {
        this.shouldMove = false;
        if (this.rb != null) {
            this.rb.velocity = Vector2.zero;
        }
    }
    void OnBecameInvisible () {
        Destroy (gameObject);
    }

}
