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
        Plateformer player = other.GetComponent<Plateformer>();
        if (player)
        {
            // On ajoute le gameobject a l'intérieur du joueur
            player.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();
            // The next orb is spawned before this one is destroyed, so the field keeps one orb.
            GameObject.Find("OrbSpawner").GetComponent<OrbSpawner>().Spawn();

            Destroy(gameObject);
        }
    }
}
