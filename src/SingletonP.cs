/// <summary>
/// Each Awake stores the latest instance, cast to T, in the static ins.
/// </summary>
public class SingletonP<T> : Photon.MonoBehaviour where T : UnityEngine.MonoBehaviour
{
	public static T ins;

	protected virtual void Awake()
	{
		ins = (T)(object)this;
	}
}
