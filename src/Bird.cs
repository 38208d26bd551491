/*
 * Gives each bird enemy a random animator colour value from 0 to 4 at start.
 */
using UnityEngine;

public class Bird : Enemy {
    private Animator animator;

    protected override void Start() {
        this.animator = this.gameObject.GetComponent<Animator> ();
        this.SetColor(Random.Range(0, 5));
    }

    private void SetColor(int value){
        this.animator.SetInteger("color", value);
    }
}
