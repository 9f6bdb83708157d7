using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps four cloth sphere-collider slots filled in rotation.
/// </summary>
public class NetColliderController : MonoBehaviour 
{
	Cloth cloth;
	int count; // The slot that receives the next collider


	// Use this for initialization
	void Start () 
	{
		cloth = GetComponent<Cloth>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Alpha5))
		{
			throwNetUpSwish();
		}
	}

	public void setSphereColliders(SphereCollider sphereCollider)
	{
		// The cloth must already have at least four pairs, since slots 0 to 3 are copied from it.
		ClothSphereColliderPair[] original = cloth.sphereColliders;
		ClothSphereColliderPair[] more = new ClothSphereColliderPair[4];
		
		// Put the new collider into the current slot and keep the other pairs
		for(int i = 0; i < 4; i++)
		{
			if(i == count)
			{
				more[i] = new ClothSphereColliderPair(sphereCollider, sphereCollider);
			}
			else
			{
				more[i] = original[i];
			}
		}
		
		cloth.sphereColliders = more;

		// count cycles 0 to 3, so the fifth call overwrites the first slot.
		count++;
		if(count > 3)
			count = 0;
	}	

	public void throwNetUpSwish()
	{
		StopAllCoroutines();
		StartCoroutine(addTempExternalAcceleration());
	}	

	/// <summary>
	/// Gives a 0.2 s upward kick, then a downward pull. The last acceleration stays in effect after
	/// the coroutine ends.
	/// </summary>
	IEnumerator addTempExternalAcceleration()
	{
		cloth.externalAcceleration = new Vector3(0, 30, 0);
		yield return new WaitForSeconds(0.2f);
		cloth.externalAcceleration = new Vector3(1, -10, 0);
		yield return new WaitForSeconds(0.1f);
		cloth.externalAcceleration = new Vector3(1, -5, 0);
	}
}
