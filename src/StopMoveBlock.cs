/*
 * Its Start, Update and OnCollisionEnter2D handlers all have empty bodies.
 */
using UnityEngine;

public class StopMoveBlock : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
	}
}
