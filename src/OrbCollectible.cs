using UnityEngine;

public class OrbCollectible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter(Collider other)
    {
        // On test si l'autre c'est le joueur
        Plateformer tmp = other.GetComponent<Plateformer>();
        if (tmp)
        {
            // On ajoute le gameobject a l'intérieur du joueur
            tmp.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();
            // The next orb is spawned before this one is destroyed, so the field keeps one orb.
            GameObject.Find("OrbSpawner").GetComponent<OrbSpawner>().Spawn();

            Destroy(gameObject);
        }
    }
}
