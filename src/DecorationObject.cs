/*
 * Shows one of the first five images, picked at random on start.
 */
using UnityEngine;

public class DecorationObject : Enemy {
    public Sprite [] images;

    void Start () {
        this.SetImage(Random.Range(0, 5));
    }

    private void SetImage(int value) {
        this.transform.GetComponent<SpriteRenderer>().sprite = this.images [value];
    }
}
