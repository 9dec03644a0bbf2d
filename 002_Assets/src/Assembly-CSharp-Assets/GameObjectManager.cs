/*
 * For each name, destroys the object GameObject.Find returns for it; names with no active match
 * are skipped.
 */
using UnityEngine;

public class GameObjectManager : MonoBehaviour {
	
	public static void DestroyGameObjects( string[] gameObjectNames )
	{
		foreach( string gameObjectName in gameObjectNames )
		{
				GameObject obj = GameObject.Find( gameObjectName );
				if( null != obj ) {
				Destroy( obj );
			}
		}
	}
}
