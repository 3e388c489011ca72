using UnityEngine;
using System.Collections.Generic;

public class OrbSpawner : MonoBehaviour {

    public OrbCollectible collectible;
    public Transform[] spawnPoints;
    public int ignoreDepth = 1;
    private List<int> lastSpawned = new List<int>();

	// Use this for initialization
	void Start () {
        // The clamp keeps at least two spawn points eligible for each spawn.
        ignoreDepth = Mathf.Clamp(ignoreDepth, 0, spawnPoints.Length - 2);
        Spawn();
	}

    public void Spawn()
    {
        // On défini les index a ignorer (les derniers spawn!)
        List<int> ignoreIndex = new List<int>();
        // The last ignoreDepth spawn points are skipped; with a depth of 1 and a last spawn of 3,
        // point 3 is excluded.
        for(int i = 0; i < ignoreDepth; ++i)
        {
            int index = lastSpawned.Count - 1 - i;
            if (index < 0) break;
            ignoreIndex.Add(lastSpawned[index]);
        }

        // On défini les index spawnable
        int random = 0;
        List<int> spawnIndex = new List<int>();
        for(int i = 0; i < spawnPoints.Length; ++i)
        {
            bool ignore = false;
            // On vérifie s'il sont ignorés
            for(int j = 0; j < ignoreIndex.Count; ++j)
                if (ignoreIndex[j] == i)
                {
                    ignore = true;
                    break;
                }

            if (!ignore)
                spawnIndex.Add(i);
        }

        // On spawn chez notre petic pari ;)
        random = spawnIndex[Random.Range(0, spawnIndex.Count)];
        Instantiate(collectible, spawnPoints[random].position, Quaternion.identity);
        // lastSpawned grows with every spawn, and only its tail is read.
        lastSpawned.Add(random);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
