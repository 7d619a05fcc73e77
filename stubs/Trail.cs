// Stand-in for the trail renderer the plane's FlyEffect draws its wing trails with: only the
// widths along the trail, which FlyEffect sets to show or hide it.
using UnityEngine;

public class Trail : MonoBehaviour {
	public float[] widths;
}
