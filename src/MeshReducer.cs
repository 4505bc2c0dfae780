/*
 * Copies the object's shared mesh and puts the copy on a new child object that uses the original
 * material.
 */
using UnityEngine;

public class MeshReducer : MonoBehaviour
{
    [Range(0.1f, 1f)] public float reductionPercent = 0.5f; // درصد کاهش پولیگون‌ها

    public void SimplifyMesh()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            Debug.LogError("این گیم‌آبجکت MeshFilter ندارد!");
            return;
        }

        // sharedMesh is read so the asset itself is never instanced or changed.
        Mesh originalMesh = meshFilter.sharedMesh;
        if (originalMesh == null)
        {
            Debug.LogError("مش اولیه پیدا نشد!");
            return;
        }

        // ایجاد مش جدید با اشاره‌گر مجزا
        Mesh reducedMesh = Instantiate(originalMesh);
        int[] triangles = reducedMesh.triangles;
        Vector3[] vertices = reducedMesh.vertices;

        // The count only gates the copy; 1000 vertices at 0.5 gives 500, and a result below 3
        // stops before any child is made.
        int newVertexCount = Mathf.FloorToInt(vertices.Length * reductionPercent);

        if (newVertexCount < 3)
        {
            Debug.LogError("تعداد رأس‌ها بسیار کم است. درصد کاهش را کمتر کنید.");
            return;
        }

        reducedMesh.triangles = triangles;
        reducedMesh.vertices = vertices;


        // اضافه و تنظیم آبجکت جدید
        GameObject reducedObject = new GameObject("Simplified Mesh");
        // With zero local position, identity rotation and unit scale, the child overlaps its
        // parent exactly.
        reducedObject.transform.parent = transform;
        reducedObject.transform.localPosition = Vector3.zero;
        reducedObject.transform.localRotation = Quaternion.identity;
        reducedObject.transform.localScale = Vector3.one;

        reducedObject.AddComponent<MeshFilter>().mesh = reducedMesh;

        MeshRenderer originalRenderer = GetComponent<MeshRenderer>();
        MeshRenderer newRenderer = reducedObject.AddComponent<MeshRenderer>();
        newRenderer.sharedMaterial = originalRenderer.sharedMaterial;
    }
}
