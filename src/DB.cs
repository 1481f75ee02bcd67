/*
 * Asset lists looked up by id: DB0 over plain AssetMain entries, DBM0 over components, and DBM1 as
 * a list of DBM0 chosen by a type index. Lookups scan in order, skip null entries, and return the
 * first match or null.
 */
using UnityEngine;

[System.Serializable]
public class DB0
{
	public AssetMain[] assets;

	public AssetMain GetByID(byte id)
	{
		foreach(AssetMain a in assets)
			if(a != null && a.id == id) return a;
		return null;
	}
}

[System.Serializable]
public class DBM0
{
	public AssetMainM[] assets;

	public AssetMainM GetByID(byte id)
	{
		// Id 255, the largest byte value, returns a random asset instead of a match.
		if(id == 255) return GetRandom();
		foreach(AssetMainM a in assets)
			if(a != null && a.id == id) return a;
		return null;
	}

	public AssetMainM GetByIndex(int index)
	{
		return index < assets.Length ? assets[index] : null;
	}

	public AssetMainM GetRandom()
	{
		return assets[Random.Range(0, assets.Length)];
	}
}

[System.Serializable]
public class DBM1
{
	public DBM0[] db0;

	public AssetMainM GetByID(int type, byte id)
	{
		return db0[type].GetByID(id);
	}

	public AssetMainM GetByOrder(int type, int position)
	{
		return db0[type].GetByIndex(position);
	}
}
