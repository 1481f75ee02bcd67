/*
 * Extension readers for SerializationInfo that overwrite the ref value only when the named entry
 * exists, so a missing name leaves the caller's value as it was, where SerializationInfo's own
 * getters would throw. Has scans every entry for each read, comparing names case-sensitively.
 */
using System.Runtime.Serialization;

public static class GetValue
{
	static bool Has(SerializationInfo info, string name)
	{
		SerializationInfoEnumerator e = info.GetEnumerator();
		while(e.MoveNext())
			if(e.Name == name) return true;
		return false;
	}

	public static void MyGetString(this SerializationInfo info, ref string value, string name)
	{
		if(Has(info, name)) value = info.GetString(name);
	}

	public static void MyGetInt(this SerializationInfo info, ref int value, string name)
	{
		if(Has(info, name)) value = info.GetInt32(name);
	}

	public static void MyGetLong(this SerializationInfo info, ref long value, string name)
	{
		if(Has(info, name)) value = info.GetInt64(name);
	}

	public static void MyGetByte(this SerializationInfo info, ref byte value, string name)
	{
		if(Has(info, name)) value = info.GetByte(name);
	}

	public static void MyGetBool(this SerializationInfo info, ref bool value, string name)
	{
		if(Has(info, name)) value = info.GetBoolean(name);
	}

	public static void MyGetObject<T>(this SerializationInfo info, ref T value, string name)
	{
		// GetValue returns the entry converted to T, and the cast then unboxes or narrows it to T.
		if(Has(info, name)) value = (T)info.GetValue(name, typeof(T));
	}
}
