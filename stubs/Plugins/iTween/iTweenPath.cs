// Stand-in for iTween's iTweenPath component (the editor-made named paths), written from the game's callers (no drawing).
// Each enabled iTweenPath registers itself under its pathName; GetPath returns a copy of its nodes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

    void Awake() { Register(); }
    void OnEnable() { Register(); }

    void OnDisable() { Unregister(); }
    void OnDestroy() { Unregister(); }

    void Register()
    {
        if (!string.IsNullOrEmpty(pathName)) paths[pathName] = this;
    }

    void Unregister()
    {
        if (!string.IsNullOrEmpty(pathName) && paths.TryGetValue(pathName, out iTweenPath p) && ReferenceEquals(p, this)) paths.Remove(pathName);
    }

    public static Vector3[] GetPath(string requestedName)
    {
        if (requestedName != null && paths.TryGetValue(requestedName, out iTweenPath p) && p != null) return p.nodes.ToArray();
        Debug.LogError("iTweenPath: no path named " + requestedName);
        return null;
    }
}
