/*
 * Frames both players with an orthographic camera. Each frame it zooms so their horizontal gap
 * plus a border fills the view width, never below half of viewHeight, and it centres between them
 * at a fixed height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public float zooming = 3.0f;
    public float zoomMin = 2.0f;
    public float zoomMax = 5.0f;
    public float viewHeight = 24.0f;
    public float borderRatio = 0.2f;
    public float verticalOffset = 0.0f;
    private GameObject player1;
    private GameObject player2;
    private Camera camera;
	// Use this for initialization
	void Start () {
        camera = this.GetComponent<Camera>();
        // These are GameSystem's static references, so they must already be set when Update runs.
        player1 = GameSystem.mastermind;
        player2 = GameSystem.plateformer;
	}
	
	// Update is called once per frame
	void Update () {
        //calculate screen size
        float height = 2 * camera.orthographicSize;
        float width = height * camera.aspect;

        //update orthographic size
        float horizonSize = Mathf.Abs(player1.transform.position.x - player2.transform.position.x) * (1.0f + borderRatio);
        // Example: size 12 and aspect 2 give a width of 48. Players 60 apart with borderRatio 0.2
        // give horizonSize 72, so the new size is 72/48*12 = 18, which beats the floor of 12.
        camera.orthographicSize = Mathf.Max((horizonSize / width) * camera.orthographicSize, (viewHeight * 0.5f));

        //update camera position
        this.gameObject.transform.position = new Vector3(
            (player1.transform.position.x + player2.transform.position.x) / 2,
            (viewHeight * 0.5f) + verticalOffset,
            this.gameObject.transform.position.z
            );
	}
}
