using UnityEngine;

/// <summary>
/// Part slot. It registers in the parent BuilderAll.builderParts at index type. Build destroys the
/// clone at each mount point and places a new copy of the asset's object there.
/// </summary>
public class BuilderPart : MonoBehaviour {

	public byte type;
	public Transform[] points;
	private GameObject[] objs;
	
	void Awake() {
		BuilderAll builderAll = GetComponentInParent<BuilderAll>();
		ArrayEx.Set(ref builderAll.builderParts, type, this);
		objs = new GameObject[points.Length];
	}

	/// <summary>
	/// The source object is inactive while it is copied, so clones wake only after SetParent and
	/// Reset. The source is then reactivated.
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
