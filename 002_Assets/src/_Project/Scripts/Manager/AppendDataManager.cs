/*
 * Declares an empty component whose only behavior comes from SingletonMonoBehaviour.
 */
using UnityEngine;

public class AppendDataManager : SingletonMonoBehaviour<AppendDataManager> {
}
