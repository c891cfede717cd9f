/*
 * Lazily supplies one T: the cached instance, else any T already in the scene, else a new T on a
 * GameObject named after T plus "Container".
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
                if( _instance == null )
                {
					GameObject container = new GameObject();
					container.name = typeof(T) + "Container";
					_instance = container.AddComponent(typeof(T)) as T;
				}
			}
			
			return _instance;
		}
	}
}
