using UnityEngine;


public class MyUtils
{
	/// <summary>
	/// Sets the layer on the object and on every object under it.
	/// </summary>
	public static void ChangeLayerRecursively (GameObject go, string layerName)
	{
		go.layer = LayerMask.NameToLayer(layerName);
		foreach(Transform child in go.transform) {
			ChangeLayerRecursively(child.gameObject, layerName);
		}
	}
}
