using UnityEngine;

/// <summary>
/// Casts a ray forward each physics step and stores the free distance, capped at 150.
/// </summary>
public class RangeCaster : MonoBehaviour {

	public LayerMask mask;
	
	public float distance=150;

	private RaycastHit hit;
	private Ray ray;

	void Awake()
	{
		// The direction is taken once here. The cast uses a literal 150, not the distance field's
		// starting value.
		ray.direction = transform.forward;
	}
	
	void FixedUpdate()
	{
		ray.origin 	= transform.position;

		if(Physics.Raycast(ray, out hit, 150, mask))
			distance = hit.distance;
		else distance = 150;
	}
}
