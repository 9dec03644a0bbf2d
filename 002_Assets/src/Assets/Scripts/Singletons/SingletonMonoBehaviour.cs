using UnityEngine;

// Base of the game's managers: one live instance of T, reached through Instance.
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	// The live instance, or null when there is none.
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}

	public static bool HasInstance
	{
		get { return Instance != null; }
	}

	// True for the first instance, which becomes Instance; false for a duplicate, which is destroyed.
	protected bool CheckInstance()
	{
		if (instance == null || instance == this)
		{
			instance = this as T;
			return true;
		}
		Destroy(this);
		return false;
	}
}
