using UnityEngine;

/// <summary>
/// Gives this mesh a random material from the list on Awake. The integer Random.Range excludes its
/// max, so every index can be picked.
/// </summary>
public class RandomMaterial : MonoBehaviour {

	public Material[] materials;

	void Awake()
	{
		GetComponent<MeshRenderer>().material = materials[Random.Range(0, materials.Length)];
	}
}
