/// <summary>
/// Generic base whose Awake stores the latest awakened instance in a static field shared per T.
/// </summary>
public class Singleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour {
    public static T Ins;
    public static T ins {
        get {
            return (T)(object)Ins;
        }
        set {
            Ins = value;
        }
    }
    protected virtual void Awake() {
        ins = (T)(object)this;
    }
}
