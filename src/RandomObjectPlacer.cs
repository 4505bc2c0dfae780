using UnityEngine;

public class RandomObjectPlacer : MonoBehaviour
{
    [Header("Placement Settings")]
    public Vector2 placementArea = new Vector2(10f, 10f); // ناحیه قرار دادن آبجکت‌ها
    public int numberOfObjects = 10; // تعداد آبجکت‌هایی که باید قرار بگیرند
    public bool allowRandomRotation = true; // فعال‌سازی چرخش تصادفی
    public GameObject[] objectsToPlace;  // آبجکت هایی که انتخاب میشوند

    [Header("Height Settings")]
    public float groundY = 0f; // ارتفاع پیش‌فرض زمین

    /// <summary>
    /// Clears all children first, so only objects from this call remain.
    /// </summary>
    public void PlaceObjects()
    {

        //این قسمت آبجکت های گذاشته در صحنه را پاک میکند
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }


        //این قسمت یک جای مشخص ایجاد میکند
        for (int i = 0; i < numberOfObjects; i++)
        {
            PlaceRandomObject();
        }
    }

    //این قسمت آبجکت هایی که قرار است سپاون شود را تعیین میکند
    private void PlaceRandomObject()
    {
        // objectsToPlace must hold at least one entry; the exclusive upper bound gives every entry
        // an equal chance.
        GameObject selectedObject = objectsToPlace[Random.Range(0, objectsToPlace.Length)];
        // Positions are world coordinates around the origin, not around this transform, although
        // the objects become its children.
        Vector3 randomPosition = new Vector3(
            Random.Range(-placementArea.x / 2, placementArea.x / 2), //جهت افقی
            groundY, // جهت عمودی
            Random.Range(-placementArea.y / 2, placementArea.y / 2)  //جهت افقی
        );

        //این قسمت  ضرایب چرخش را تعیین می کند
        Quaternion randomRotation = allowRandomRotation ? Quaternion.Euler(0, Random.Range(0f, 360f), 0) : Quaternion.identity;

        //این قسمت آبجکت در صحنه سپاون می کند
        Instantiate(selectedObject, randomPosition, randomRotation, transform);
     
      
    }


    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        // Drawn at the world origin, matching where objects are placed.
        Gizmos.DrawWireCube(new Vector3(0, groundY, 0), new Vector3(placementArea.x, 0.1f, placementArea.y));
    }
}
