// Stand-in for the NGUI interface kit, which no registry serves: a label holding its text, and the
// helper that shows or hides a widget with all its children.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public static class NGUITools
{
	/// <summary>Sets the object and all its children, the object's own Transform coming first; leaves a null object alone.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		foreach (Component child in go.transform.GetComponentsInChildren(typeof(Transform)))
			child.gameObject.active = state;
	}
}
