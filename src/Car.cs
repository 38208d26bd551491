/*
 * Gives each car enemy a random animator "Type" value from 0 to 7 at start.
 */
using UnityEngine;

public class Car : Enemy {
    private Animator animator;

    protected override void Start() {
        this.animator = this.gameObject.GetComponent<Animator> ();
        this.SetType(Random.Range(0, 8));
    }

    private void SetType(int value){
        this.animator.SetInteger("Type", value);
    }
}
