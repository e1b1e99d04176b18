// Stand-in for Stan's Assets' SA_Singleton<T> and ISN_Singleton<T>: one lazily created instance per type,
// alive for the whole run (plain objects here, not scene objects).
public abstract class SA_Singleton<T> where T : class, new()
{
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = new T();
			}
			return _instance;
		}
	}
}

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : class, new()
{
}
