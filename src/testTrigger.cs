using UnityEngine;

public class testTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		testTrigger[] objects = GameObject.FindObjectsOfType<testTrigger>();
		foreach(testTrigger p in objects) {
			// Skips this object's own component so it never reports overlapping itself.
			if(p.gameObject != this.gameObject) {
				// Bounds are world-space axis-aligned boxes, so rotated objects can overlap
				// without touching visually.
				if(renderer.bounds.Intersects(p.gameObject.renderer.bounds)) {
					Debug.Log("noob");
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
	}
}
