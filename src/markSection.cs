using UnityEngine;

// One section of a skid trail; a class, since Skidmarks changes the section it takes from its array.
public class markSection
{
	public Vector3 pos;
	public Vector3 normal;
	public Vector4 tangent;
	public Vector3 posl;
	public Vector3 posr;
	public float intensity;
	public int lastIndex;
}
