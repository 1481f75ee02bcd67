using UnityEngine;

/// <summary>
/// Light slot on a car. Awake registers it in the parent BuilderAll.builderLights at index type.
/// Build replaces the clone at every mount point with a new copy of the asset's object.
/// </summary>
public class BuilderLight : MonoBehaviour {

	public byte type;
	public Transform[] points;
	private GameObject[] objs;
	
	void Awake() {
		BuilderAll builderAll = GetComponentInParent<BuilderAll>();
		ArrayEx.Set(ref builderAll.builderLights, type, this);
		objs = new GameObject[points.Length];
	}

	/// <summary>
	/// Deactivates the source object during cloning, so each clone starts inactive until it is
	/// parented and reset. Then it reactivates both.
	/// </summary>
	public void Build(AssetMainM asset)
	{
		GameObject builderObj = asset.gameObject;
		builderObj.SetActive(false);
		for(int i=0; i<points.Length; i++) {
			Destroy(objs[i]);
			objs[i] = (GameObject)Instantiate(builderObj);
			objs[i].transform.SetParent(points[i].transform);
			objs[i].transform.Reset();
			objs[i].SetActive(true);
		}
		builderObj.SetActive(true);
	}
}
