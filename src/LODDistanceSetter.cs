using UnityEngine;

[RequireComponent(typeof(LODGroup))]
public class LODDistanceSetter : MonoBehaviour
{
    private LODGroup lodGroup;

    // فاصله‌های انتقال بین سطوح LOD
    public float lod0StartDistance = 10f;
    public float lod1StartDistance = 20f;
    public float lod2StartDistance = 30f;
    public float lod3StartDistance = 40f;
    public float lod4StartDistance = 50f;
    public float lod5StartDistance = 60f;
    public float lodCullingDistance = 80f; // فاصله حذف مدل در LOD نهایی

    void Start()
    {
        // Distances are applied once at Start; later inspector changes need a restart to take
        // effect.
        lodGroup = GetComponent<LODGroup>();
        SetLODTransitionDistances();
    }

    private void SetLODTransitionDistances()
    {
        if (lodGroup == null) return;

        // تبدیل مقادیر فاصله به مقدار نرمالیزه شده در بازه 0 تا 1
        // A farther start distance gives a smaller screen height, so the heights fall level by level
        // as the LODGroup requires.
        float lod0Transition = 1f - lod0StartDistance / lodCullingDistance;
        float lod1Transition = 1f - lod1StartDistance / lodCullingDistance;
        float lod2Transition = 1f - lod2StartDistance / lodCullingDistance;
        float lod3Transition = 1f - lod3StartDistance / lodCullingDistance;
        float lod4Transition = 1f - lod4StartDistance / lodCullingDistance;
        float lod5Transition = 1f - lod5StartDistance / lodCullingDistance;

        // دریافت LOD های تعریف شده و تنظیم مقادیر جدید
        LOD[] lods = lodGroup.GetLODs();
        // With fewer than six LODs the array is written back unchanged.
        if (lods.Length >= 6)
        {
            lods[0].screenRelativeTransitionHeight = lod0Transition;
            lods[1].screenRelativeTransitionHeight = lod1Transition;
            lods[2].screenRelativeTransitionHeight = lod2Transition;
            lods[3].screenRelativeTransitionHeight = lod3Transition;
            lods[4].screenRelativeTransitionHeight = lod4Transition;
            lods[5].screenRelativeTransitionHeight = lod5Transition;
        }

        // اعمال تغییرات به LODGroup
        lodGroup.SetLODs(lods);
    }
}
