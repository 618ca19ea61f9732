/*
 * Collects this object's children, in order, into a separate static path array.
 */
using UnityEngine;

public class Waypoints1 : MonoBehaviour
{
	public static Transform[] points;

	private void Awake()
	{
		points = new Transform[transform.childCount];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = transform.GetChild(i);
		}
	}
}
