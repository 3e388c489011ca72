/*
 * On each physics step, sweeps the rigidbody along the path it moved since the previous step. If
 * that path would hit another ParentBlock, it removes any running iTween, so the tween stops
 * there.
 */
using UnityEngine;

public class ParentBlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    Vector2 lastPosition;
    void FixedUpdate()
    {
        // Calcul du mouvement
        Vector3 goingTo = new Vector3(transform.position.x - lastPosition.x, transform.position.y - lastPosition.y, 0);
        float size = goingTo.magnitude;
        goingTo.Normalize();

        RaycastHit hit;
        if(rigidbody.SweepTest(goingTo, out hit, size))
        {
            if(hit.collider.GetComponent<ParentBlock>())
            {
                iTween tween = GetComponent<iTween>();
                if(tween != null)
                {
                    Destroy(tween);
                }
            }
        }

        // Stored after the test so the next step measures only its own movement. On the first step
        // lastPosition is zero, so that sweep covers the whole distance from the world origin.
        lastPosition = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
