/*
 * Spins this transform about z at m_spinningSpeed degrees per second. Add parents a new copy of
 * m_instance at the centre and spreads all children evenly around the circle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpinningAnchor : MonoBehaviour 
{
	public Transform m_instance;
	public float m_spinningSpeed;
	public List <Transform> m_anchorChildren = new List<Transform>();
	
	void Start () 
	{
	}
	
	public void Add()
	{
		//Instantiate
		Transform instance = Instantiate ( m_instance, Vector3.zero, Quaternion.identity) as Transform;
		instance.parent = transform;
		instance.localPosition = new Vector3( 0, 0, 0);
		m_anchorChildren.Add(instance);
		
		// Example: four children give 90, so they turn to 0, 90, 180 and 270 degrees over 0.75 s.
		float angle = (360f)/(m_anchorChildren.Count);
		for(int i=0; i<m_anchorChildren.Count; i++)
		{
			iTween.RotateTo(m_anchorChildren[i].gameObject, new Vector3(0,0,angle*i),0.75f);
		}
	}
	
	void Update () 
	{
		transform.Rotate(new Vector3(0,0,1), Time.deltaTime*m_spinningSpeed);
	}
}
