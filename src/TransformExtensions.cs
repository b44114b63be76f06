using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions {

	/// <summary>
	/// The T of each direct child, in child order; children without a T are left out.
	/// </summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform self) where T : Component {
		List<T> list = new List<T>();
		foreach (Transform child in self) {
			T t = child.GetComponent<T>();
			if (t != null) list.Add(t);
		}
		return list;
	}
}
