// Stand-in for iTweenPath (iTween's named paths): a path registers its nodes under its name while
// its object is active, and GetPath hands them to iTween.MoveTo's "path" key.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		paths[pathName.ToLowerInvariant()] = this;
	}

	void OnDisable()
	{
		paths.Remove(pathName.ToLowerInvariant());
	}

	/// <summary>The nodes of the active path of that name, or null.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && paths.TryGetValue(requestedName.ToLowerInvariant(), out path) && path != null) {
			return path.nodes.ToArray();
		}
		Debug.Log("No path named " + requestedName);
		return null;
	}
}
