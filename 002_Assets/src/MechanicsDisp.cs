/*
 * Removes the GameObjects created for a mechanic, with the teardown chosen by its mechanicsId.
 * Each part is deactivated, its WallScript or PartsSet Delete is called, and then it is destroyed
 * at once.
 */
using UnityEngine;

//全てのギミックの親クラス
public class MechanicsDisp : MonoBehaviour
{
	//プロパティを取得する。
	public Mechanics thisMecha;
	//最初に生成したギミックのGameObject
	private GameObject[] mechaParts;

	//全てのギミックを削除する。
	public void RemoveParts()
	{
		// When no parts were stored, nothing is removed.
		if ( mechaParts != null )
		{
			//ギミックを削除する。
			if ( thisMecha.mechanicsId != 1600
			&& ( thisMecha.mechanicsId == 12
			|| thisMecha.mechanicsId == 30
			|| thisMecha.mechanicsId == 80
			|| thisMecha.mechanicsId == 2001
			|| thisMecha.mechanicsId == 2002
			|| thisMecha.mechanicsId == 2009
			|| ( 1001 <= thisMecha.mechanicsId && thisMecha.mechanicsId < 1500 )
			|| ( 1600 <= thisMecha.mechanicsId && thisMecha.mechanicsId < 2000 ) ) )
			{
				// Wall parts are removed from the last index down.
				for ( int i = mechaParts.Length - 1; i >= 0 ; i-- )
				{					
					mechaParts[i].active = false;
					mechaParts[i].GetComponent<WallScript>().Delete();
					DestroyImmediate( mechaParts[i] );
				}
			}
			else if ( thisMecha.mechanicsId == 19
			|| thisMecha.mechanicsId == 101
			|| MechanicsID.IsJowel( thisMecha.mechanicsId ) )
			{
				// Only element 0 carries a PartsSet to delete, and the array must hold at least
				// two entries.
				mechaParts[0].active = false;
				mechaParts[0].GetComponent<PartsSet>().Delete();
				DestroyImmediate( mechaParts[0] );
				
				if ( mechaParts[1] != null )
				{
					DestroyImmediate( mechaParts[1] );
				}
			}
			else if ( 1520 <= thisMecha.mechanicsId && thisMecha.mechanicsId <= 1521 )
			{
				
			}
			else
			{
				// Every element here must have a PartsSet, or GetComponent returns null and Delete
				// fails.
				for ( int i = 0; i < mechaParts.Length; i++ )
				{
					mechaParts[i].active = false;
					mechaParts[i].GetComponent<PartsSet>().Delete();
					DestroyImmediate( mechaParts[i] );
				}
			}
		}
	}
}
