using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSystem : MonoBehaviour
{
    public static float jumpForce = 150.0f;
    public static float plateformerMovingSpeed = 5.0f;
    public static float switchTimeInSeconds = 0.6f;
    public static float visionAngle = 60.0f;

    public static GameObject mastermind;
    public static GameObject plateformer;
    public static GameObject startPoint;

    public static int scoreIgor = 0;
    public static int scoreFerdinor = 0;

    // Use this for initialization
    public void Start()
    {
        // Objects are found by name once; renaming them in the scene leaves every static reference
        // null.
        mastermind = GameObject.Find("Ferdinor");
        plateformer = GameObject.Find("Igor");
        startPoint = GameObject.Find("StartPoint");
    }

    // Update is called once per frame
    public void Update()
    {
        // Scores are recomputed every frame from the number of orbs held under each player's
        // SpinningAnchor.
        scoreFerdinor = mastermind.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count;
        scoreIgor = plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count;
    }

    /// <summary>
    /// Hides the runner for two seconds and then shows it again; Plateformer.Crush starts it as a
    /// coroutine on the GameSystem object, which stays active while the runner is hidden.
    /// </summary>
    public static IEnumerator Repop()
    {
        plateformer.SetActive(false);
        yield return new WaitForSeconds(2);
        plateformer.SetActive(true);
    }

}
