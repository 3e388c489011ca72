using UnityEngine;

public class Attack : MonoBehaviour
{

    // Use this for initialization
    void Start()
    { 

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col != null)
        {
            if (col.gameObject.GetComponent<Mastermind>() != null)
            {
                // Only a Mastermind touch counts, and the orb is always taken from the global
                // mastermind object rather than from the collider that was hit.
                GameSystem.mastermind.GetComponent<Mastermind>().LooseCollectible();
            }
        }
    }
}
