/*
 * Converts objects to and from byte arrays with BinaryFormatter through a memory stream; null
 * passes through as null, and the types involved must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class StSerializer
{
	public static byte[] SerializeObj(object obj)
	{
		if(obj == null) return null;
		using(MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, obj);
			return stream.ToArray();
		}
	}

	public static object DeserializeObj(byte[] bytes)
	{
		if(bytes == null) return null;
		using(MemoryStream stream = new MemoryStream(bytes))
		{
			return new BinaryFormatter().Deserialize(stream);
		}
	}
}
