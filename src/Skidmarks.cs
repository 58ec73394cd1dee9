using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;								// The maximum number of skidmark sections
	public float groundOffset = 0.02f;						// Just to make sure it doesn't Z-fight with the ground
	public float minDistance = 0.1f;						// How frequently skid sections should be spawned

	int numMarks;											// The total number of marks currently
	markSection[] skidmarks;								// The array of marks
	bool updated;											// The array has updated and needs to be reassigned to the mesh

	public virtual void Awake ()
	{
		// maxMarks is read only here; changing it after Awake does not resize the buffer.
		skidmarks = new markSection[maxMarks];
		for(var i = 0; i < maxMarks; i++) skidmarks[i] = new markSection();
		var filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if(filter.mesh == null) filter.mesh = new Mesh();
	}

	public virtual int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		// Intensity is capped at 1; a negative value adds nothing and returns -1, which callers
		// pass back as lastIndex to start a new skid.
		if(intensity > 1) intensity = 1;
		if(intensity < 0) return -1;
		// Slots are reused as a ring: absolute index n lives in slot n % maxMarks, so after 1024
		// marks index 1024 overwrites slot 0.
		var curSection = skidmarks[numMarks % maxMarks];							// Get the most recent skidmark
		curSection.pos = pos + normal * groundOffset;								// Set the position slightly off the ground
		curSection.normal = normal;													// Set the normal
		curSection.intensity = intensity;											// Set the color intensity
		curSection.lastIndex = lastIndex;											// Set the index you were provided with (which was the last index added)
		// A section only gets width once it has a predecessor, because its direction comes from
		// the step between the two positions.
		if(lastIndex != -1) {														// If we have an index
			var lastSection = skidmarks[lastIndex % maxMarks];						// Get the skidmark
			var dir = curSection.pos - lastSection.pos;								// Find the delta
			// If both positions coincide, dir is zero, the normalized cross is zero and the quad
			// has no width.
			var runningNormal = Vector3.Cross(dir, normal).normalized;				// And use it to calculate the sticky out directions of the skidmarks
			curSection.posl = curSection.pos + runningNormal * width * 0.5f;
			curSection.posr = curSection.pos - runningNormal * width * 0.5f;
			curSection.tangent = new Vector4(runningNormal.x, runningNormal.y, runningNormal.z, 1);
			// The first section of a skid had no direction when added, so it takes this one's
			// tangent and edge points.
			if(lastSection.lastIndex == -1) {										// Assign direction vectors to the previous skidmark section if it's the start of this skid
				lastSection.tangent = curSection.tangent;
				lastSection.posl = curSection.pos + runningNormal * width * 0.5f;
				lastSection.posr = curSection.pos - runningNormal * width * 0.5f;
			}
		}
		numMarks ++;																// Increase the section count
		updated = true;																// Let the engine know we've updated the mesh array
		// The returned value is absolute, not a slot number; the caller passes it back as
		// lastIndex.
		return numMarks-1;															// Return the index of this section
	}

	public virtual void LateUpdate () {
		// The mesh, including the fade, is rebuilt only on frames where a mark was added.
		if(!updated) return;														// If we haven't updated the skidmarks don't bother updating the mesh
		updated = false;
		var filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		var mesh = filter.mesh;
		// Clearing first keeps the old triangles from indexing past a shorter new vertex array.
		mesh.Clear();
		var count = 0;
		// The first pass counts drawable quads so the arrays are sized exactly. A section is drawn
		// only if its predecessor has not been overwritten, e.g. maxMarks 1024 and numMarks 1500
		// need lastIndex above 476.
		for(var i = 0; i < numMarks && i < maxMarks; i++) {							// Figure out how many skid marks are active (we don't want to render the ones that will be replaced in TrailRenderer fashion)
			if(skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks)
				count ++;
		}
		var vertices = new Vector3[count * 4];										// Create temporary arrays to store the mesh data
		var normals = new Vector3[count * 4];
		var tangents = new Vector4[count * 4];
		var colors = new Color[count * 4];
		var uvs = new Vector2[count * 4];
		var triangles = new int[count * 6];
		count = 0;

		for(var i = 0; i < numMarks && i < maxMarks; i++) {							// Loop through all the individual skidmark sections
			if(skidmarks[i].lastIndex != -1 && skidmarks[i].lastIndex > numMarks - maxMarks) {
				var curSection = skidmarks[i];										// Assign the sections (most recent and the one it's attached to) to shorter variables to make the assinments more legible
				var lastSection = skidmarks[curSection.lastIndex % maxMarks];
				vertices[count*4 + 0] = lastSection.posl;							// Assign vertex information based on the 2 sections
				vertices[count*4 + 1] = lastSection.posr;
				vertices[count*4 + 2] = curSection.posl;
				vertices[count*4 + 3] = curSection.posr;
				normals[count*4 + 0] = lastSection.normal;
				normals[count*4 + 1] = lastSection.normal;
				normals[count*4 + 2] = curSection.normal;
				normals[count*4 + 3] = curSection.normal;
				tangents[count*4 + 0] = lastSection.tangent;
				tangents[count*4 + 1] = lastSection.tangent;
				tangents[count*4 + 2] = curSection.tangent;
				tangents[count*4 + 3] = curSection.tangent;
				// Sections linked to the older half of the buffer fade out: with 1024 and 1500,
				// lastIndex 476 gives 0, 988 and newer give full alpha.
				var colorIntensity = Mathf.InverseLerp(numMarks-maxMarks, numMarks-(maxMarks/2), curSection.lastIndex); // Vertex color based on section and intensity
				// Only alpha carries the mark; RGB stays black.
				colors[count*4 + 0] = new Color(0,0,0, lastSection.intensity * colorIntensity);
				colors[count*4 + 1] = new Color(0,0,0, lastSection.intensity * colorIntensity);
				colors[count*4 + 2] = new Color(0,0,0, curSection.intensity * colorIntensity);
				colors[count*4 + 3] = new Color(0,0,0, curSection.intensity * colorIntensity);
				uvs[count*4 + 0] = new Vector2(0,0);
				uvs[count*4 + 1] = new Vector2(1,0);
				uvs[count*4 + 2] = new Vector2(0,1);
				uvs[count*4 + 3] = new Vector2(1,1);
				// Each quad uses 4 vertices and 6 indices in the order 0,2,1 and 2,3,1, which
				// fixes the facing side.
				triangles[count*6 + 0] = count*4 + 0;
				triangles[count*6 + 2] = count*4 + 1;
				triangles[count*6 + 1] = count*4 + 2;
				triangles[count*6 + 3] = count*4 + 2;
				triangles[count*6 + 5] = count*4 + 1;
				triangles[count*6 + 4] = count*4 + 3;
				count ++;
			}
		}
		// Vertices must be set before triangles so every index is in range.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;
	}
}
