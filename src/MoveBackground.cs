using UnityEngine;

public class MoveBackground : MonoBehaviour {
    public float speed;
    private bool moving;

    void Update() {
        if (this.moving) {
            Material material = this.GetComponent<MeshRenderer> ().material;
            material.mainTextureOffset = new Vector2 (material.mainTextureOffset.x + this.speed * Time.deltaTime, 0);
        }
    }

    public void InitMovement() {
        this.moving = true;
    }

    public void StopMovement() {
        this.moving = false;
    }
}
