/*
 * Merges meshes into a single skinned mesh on this object, with one bone per source mesh, so every
 * part keeps following its own transform while being drawn by one renderer with one material.
 * Start counts the data, copies it with shifted triangle indices, builds the mesh, and then hides
 * the sources and disables itself.
 */
using UnityEngine;
using System;
public class MeshMerger : MonoBehaviour
{
	public MeshFilter[] meshFilters;
	public Material material;
    public bool blnHideChildren=true;// for player
	// Use this for initialization
	void Start ()
	{
        // get mesh filters
        if (meshFilters == null || meshFilters.Length == 0)
        {
            // With no filters set in the inspector, all MeshFilters at or below this object are
            // used, including one on this object itself.
            meshFilters = GetComponentsInChildren<MeshFilter>();
        }

        //PROCESSING
        int totalVertices = 0, totalNormals = 0, totalTriangles = 0, totalUVs = 0;
        int i = -1;

        // calculate array allocations
        for (i = 0; i < meshFilters.Length; i++)
        {
            totalVertices += meshFilters[i].sharedMesh.vertices.Length;
            totalNormals += meshFilters[i].sharedMesh.normals.Length;
            totalTriangles += meshFilters[i].sharedMesh.triangles.Length;
            totalUVs += meshFilters[i].sharedMesh.uv.Length;

            // Without a set material, the first filter's renderer material is used.
            if (material == null)
            {
                material = meshFilters[i].gameObject.renderer.sharedMaterial;
            }
        }

        Vector3[] vertices = new Vector3[totalVertices];
        Vector3[] normals = new Vector3[totalNormals];
        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] boneWeights = new BoneWeight[totalVertices];
        int[] triangles = new int[totalTriangles];
        Vector2[] uvs = new Vector2[totalUVs];

        // populate collections with target data
        int triangleIndex = 0, verticeIndex = 0, normalsIndex = 0, uvIndex = 0, boneIndex = 0;
        foreach (MeshFilter meshFilter in meshFilters)
        {
            if (meshFilter)
            {
                // triangles
                foreach (int triangle in meshFilter.sharedMesh.triangles)
                {
                    // Indices are offset by the number of vertices copied so far: if the first
                    // mesh has 24 vertices, the second mesh's index 0 becomes 24.
                    triangles[triangleIndex++] = triangle + verticeIndex;
                }

                bones[boneIndex] = meshFilter.transform;
                // Identity bind poses with full weight on one bone mean each vertex, kept in its
                // part's local space, is placed by that part's transform.
                bindPoses[boneIndex] = Matrix4x4.identity;

                // vertices/weights/affected bones
                foreach (Vector3 vertex in meshFilter.sharedMesh.vertices)
                {
                    boneWeights[verticeIndex].weight0 = 1f;
                    boneWeights[verticeIndex].boneIndex0 = boneIndex;
                    vertices[verticeIndex++] = vertex;
                }

                // normals
                foreach (Vector3 normal in meshFilter.sharedMesh.normals)
                {
                    normals[normalsIndex++] = normal;
                }

                foreach (Vector2 uv in meshFilter.sharedMesh.uv)
                {
                    uvs[uvIndex++] = uv;
                }

                // boneIndex advances only for filters that are not null, so bones and boneWeights
                // stay in step.
                boneIndex++;
            }
        }

        //BUILDING
        Mesh m = new Mesh();
        m.name = gameObject.name;
        try
        {
			m.vertices = vertices;
		}
        catch (Exception)
        {
		}
        m.normals = normals;
        m.boneWeights = boneWeights;
        m.uv = uvs;
        m.triangles = triangles;
        m.bindposes = bindPoses;

        SkinnedMeshRenderer skin = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer; // if your a C# user you must cast for this to work
        skin.sharedMesh = m;
        skin.bones = bones;

        renderer.sharedMaterial = material;

        //CLEAN UP

        if (blnHideChildren)
        {
            // hide children
            foreach (MeshFilter meshFilter in meshFilters)
            {
                // Deactivating the source objects stops their own rendering; the other branch
                // keeps them active and only switches off and clears their MeshRenderers.
                meshFilter.gameObject.active = false;
            }
        }
        else
        {
            // disable the children's renderers
            foreach (MeshFilter meshFilter in meshFilters)
            {
                MeshRenderer msRenderer = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
                if (msRenderer)
                {
                    msRenderer.enabled = false;
                    msRenderer.sharedMaterial = null;
                }

            }
        }
        // The merge runs once in Start, and the component then turns itself off so it does no
        // per-frame work.
        enabled = false;

	}


}
