using UnityEngine;

public class CrushCollider : MonoBehaviour {

    // Use this for initialization
	void Start () {
	    
	}

    /// <summary>
    /// A hit on an orb stops the check here, so touching orbs never leads to a crush.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Si on touche un orbe c'est bon on EST le joueur
        if (other.gameObject.GetComponent<OrbCollectible>()) return;

        RaycastHit[] hitInfos;
        // Half extents of the parent box, scaled by the size of this object's lossy scale (its x is
        // negative once the runner faces left); a cast hit within that distance counts as a touching wall.
        Vector3 parentSize = transform.parent.GetComponent<BoxCollider>().size;
        parentSize.x *= Mathf.Abs(transform.lossyScale.x) * 0.5f;
        parentSize.y *= transform.lossyScale.y * 0.5f;

        float sphereRadius = GetComponent<SphereCollider>().radius * Mathf.Abs(transform.lossyScale.x);

        Vector3 direction;

        // On test si on as un mur au dessus
        bool sideTop = false;
        direction = new Vector3(0, 1, 0);
        // Each cast starts one radius behind the centre, so surfaces already at the centre are
        // still hit.
        hitInfos = Physics.SphereCastAll(transform.position + (direction * (-sphereRadius)), sphereRadius, direction);
        for(int i = 0; i < hitInfos.Length; ++i)
        {
            if(hitInfos[i].distance <= parentSize.y)
            {
                sideTop = true;
                break;
            }
        }

        // On regarde si on a un mur en dessous
        bool sideBot = false;
        direction = new Vector3(0, -1, 0);
        hitInfos = Physics.SphereCastAll(transform.position + (direction * (-sphereRadius)), sphereRadius, direction);
        for (int i = 0; i < hitInfos.Length; ++i)
        {
            if (hitInfos[i].distance <= parentSize.y)
            {
                sideBot = true;
                break;
            }
        }

        // Si on est des deux cotés on crush
        if(sideTop && sideBot)
            transform.parent.GetComponent<Plateformer>().Crush(true);

        // On test si on as un mur a droite
        bool sideRight = false;
        direction = new Vector3(1, 0, 0);
        hitInfos = Physics.SphereCastAll(transform.position + (direction * (-sphereRadius)), sphereRadius, direction);
        for (int i = 0; i < hitInfos.Length; ++i)
        {
            if (hitInfos[i].distance <= parentSize.x)
            {
                sideRight = true;
                break;
            }
        }

        // On regarde si on a un mur a gauche
        bool sideLeft = false;
        direction = new Vector3(-1, 0, 0);
        hitInfos = Physics.SphereCastAll(transform.position + (direction * (-sphereRadius)), sphereRadius, direction);
        for (int i = 0; i < hitInfos.Length; ++i)
        {
            if (hitInfos[i].distance <= parentSize.x)
            {
                sideLeft = true;
                break;
            }
        }

        // Si on est des deux cotés on crush
        if (sideRight && sideLeft)
            transform.parent.GetComponent<Plateformer>().Crush(false);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
