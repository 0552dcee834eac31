/*
 * Merges every MeshFilter under this object into one mesh at start. Each shared mesh and its world
 * matrix go into a CombineInstance, the source object is deactivated, and the merged mesh is set
 * on this object's MeshFilter and drawn with targetMaterial.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CombineScript : MonoBehaviour {
	
	public Material targetMaterial;
	
	// Use this for initialization
	void Start () {
		//子供のMeshFilterから取得
		MeshFilter[] tMeshFilters = GetComponentsInChildren<MeshFilter>();
		
		//CombineInstance配列生成
		CombineInstance[] tCombineInstances = new CombineInstance[tMeshFilters.Length]; 
		
		for(int i = 0; i < tMeshFilters.Length; i++)
		{
			tCombineInstances[i].mesh = tMeshFilters[i].sharedMesh;
			// Vertices are baked in world space, so they line up only while this object has an
			// identity transform.
			tCombineInstances[i].transform = tMeshFilters[i].transform.localToWorldMatrix;
			// GetComponentsInChildren also returns this object's own MeshFilter, so this
			// deactivates this object too, and it is switched back on after combining.
			tMeshFilters[i].gameObject.SetActive(false);
		}
		
		//親のMeshFilterに合成したMeshを設定
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(tCombineInstances);
		
		//親をアクティブに
		transform.gameObject.SetActive(true);
		transform.gameObject.renderer.material = targetMaterial;

	}
	
}
