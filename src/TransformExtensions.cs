using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Child lookups used by the level pieces. Names are compared with their numbers as numbers, so
/// "Feather_2" comes before "Feather_10".
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// All direct children, sorted by name.
	/// </summary>
	public static Transform[] GetChildsByName(this Transform parent)
	{
		List<Transform> childs = new List<Transform>();
		foreach (Transform child in parent)
		{
			childs.Add(child);
		}
		childs.Sort((a, b) => string.CompareOrdinal(SortKey(a.name), SortKey(b.name)));
		return childs.ToArray();
	}

	/// <summary>
	/// The child at index in name order.
	/// </summary>
	public static Transform GetChildByName(this Transform parent, int index)
	{
		return parent.GetChildsByName()[index];
	}

	/// <summary>
	/// The direct children, in hierarchy order, that carry a component of the given type name.
	/// </summary>
	public static Transform[] GetChildsByComponent(this Transform parent, string typeName)
	{
		List<Transform> childs = new List<Transform>();
		foreach (Transform child in parent)
		{
			if (child.GetComponent(typeName) != null)
			{
				childs.Add(child);
			}
		}
		return childs.ToArray();
	}

	static string SortKey(string name)
	{
		return Regex.Replace(name, @"\d+", m => m.Value.PadLeft(10, '0'));
	}
}
