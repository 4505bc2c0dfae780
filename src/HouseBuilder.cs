using UnityEngine;

/// <summary>
/// Builds a house from cube primitives parented here; every rebuild destroys all children first, so
/// anything else under this object is lost.
/// </summary>
public class HouseBuilder : MonoBehaviour
{
    [Header("House Dimensions")]
    public float width = 10f;
    public float depth = 8f;
    public float height = 3f;
    public int floors = 1;

    [Header("Wall Settings")]
    public float wallThickness = 0.3f;
    public Material wallMaterial;

    [Header("Column Settings")]
    public float columnSize = 0.5f;
    public Material columnMaterial; // متریال ستون

    [Header("Room Settings")]
    public int roomsInWidth = 2;
    public int roomsInDepth = 2;
    public float doorWidth = 2f;
    public float doorHeight = 2.5f;
    public Material doorMaterial;

    [Header("Roof Settings")]
    public float roofHeight = 2f;
    public Material roofMaterial;

    [Header("Window Settings")]
    public float windowWidth = 2f;
    public float windowHeight = 1.5f;
    public float windowYOffset = 1.2f;
    public Material windowMaterial;
    public int windowsPerWall = 2;

    /// <summary>
    /// Horizontal walls run along x, Vertical walls along z.
    /// </summary>
    private enum Direction { Horizontal, Vertical }

    /// <summary>
    /// Runs on every inspector change, so editing any field rebuilds the whole house. The editor
    /// refuses DestroyImmediate inside OnValidate, so the rebuild waits until the call is over.
    /// </summary>
    void OnValidate()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.delayCall += () => { if (this != null) BuildHouse(); };
#endif
    }

    public void BuildHouse()
    {
        // حذف ساختمان قبلی
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }

        // Floors stack at floor * height; with height 3, floor 2 starts at y = 6.
        for (int floor = 0; floor < floors; floor++)
        {
            float floorOffset = floor * height;

            CreateColumns(floorOffset);

            // دیوارهای خارجی
            CreateExteriorWallWithWindows(new Vector3(0, floorOffset + height / 2, -depth / 2),
                new Vector3(width, height, wallThickness), Direction.Horizontal);
            // Only the +z wall gets a door.
            CreateExteriorWallWithWindows(new Vector3(0, floorOffset + height / 2, depth / 2),
                new Vector3(width, height, wallThickness), Direction.Horizontal, true);
            CreateExteriorWallWithWindows(new Vector3(-width / 2, floorOffset + height / 2, 0),
                new Vector3(wallThickness, height, depth), Direction.Vertical);
            CreateExteriorWallWithWindows(new Vector3(width / 2, floorOffset + height / 2, 0),
                new Vector3(wallThickness, height, depth), Direction.Vertical);

            // دیوارها و پارتیشن بندی داخلی
            CreateInteriorWallsAndDoors(floorOffset);

            // سقف برای هر طبقه (فقط طبقه بالایی)
            if (floor == floors - 1)
            {
                // Only the top floor gets a roof, one unit wider and deeper than the house.
                CreateRoof(new Vector3(0, floorOffset + height + roofHeight / 2, 0),
                    new Vector3(width + 1, roofHeight, depth + 1));
            }
        }
    }

    private void CreateColumns(float floorOffset)
    {
        // One column at each of the four outer corners.
        float[] xPositions = { -width / 2, width / 2 };
        float[] zPositions = { -depth / 2, depth / 2 };

        foreach (var x in xPositions)
        {
            foreach (var z in zPositions)
            {
                GameObject column = GameObject.CreatePrimitive(PrimitiveType.Cube);
                column.transform.parent = transform;
                column.transform.localPosition = new Vector3(x, floorOffset + height / 2, z);
                column.transform.localScale = new Vector3(columnSize, height, columnSize);

                if (columnMaterial != null)
                {
                    column.GetComponent<Renderer>().material = columnMaterial;
                }
            }
        }
    }

    private void CreateExteriorWallWithWindows(Vector3 position, Vector3 scale, Direction direction, bool hasDoor = false)
    {
        GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        wall.transform.parent = transform;
        wall.transform.localPosition = position;
        wall.transform.localScale = scale;

        if (wallMaterial != null)
        {
            wall.GetComponent<Renderer>().material = wallMaterial;
        }

        CreateWindows(position, scale, direction);

        if (hasDoor)
        {
            // Drops the centre so the door's bottom meets the floor, and moves it one wall
            // thickness inward; depth 8 and thickness 0.3 put it at z = 3.7.
            CreateDoor(position - new Vector3(0, (scale.y / 2) - (doorHeight / 2), (scale.z / 2) + (wallThickness / 2)));
        }
    }

    private void CreateWindows(Vector3 position, Vector3 scale, Direction direction)
    {
        float wallLength = (direction == Direction.Horizontal) ? scale.x : scale.z;
        // Leaves equal gaps at both ends; a wall 10 long with 2 windows gives spacing 3.33 and
        // windows at -1.67 and 1.67.
        float spacing = wallLength / (windowsPerWall + 1);

        for (int i = 1; i <= windowsPerWall; i++)
        {
            float offset = -wallLength / 2 + (i * spacing);
            // windowYOffset is measured from the wall's centre height, not from the floor.
            Vector3 windowPos = (direction == Direction.Horizontal)
                ? new Vector3(offset, position.y + windowYOffset, position.z)
                : new Vector3(position.x, position.y + windowYOffset, offset);

            GameObject window = GameObject.CreatePrimitive(PrimitiveType.Cube);
            window.transform.parent = transform;
            window.transform.localPosition = windowPos;

            // Window depth equals the wall thickness, and its width runs along the wall.
            window.transform.localScale = new Vector3(
                (direction == Direction.Horizontal) ? windowWidth : wallThickness,
                windowHeight,
                (direction == Direction.Horizontal) ? wallThickness : windowWidth);

            if (windowMaterial != null)
            {
                window.GetComponent<Renderer>().material = windowMaterial;
            }
        }
    }

    private void CreateWall(Vector3 position, Vector3 scale)
    {
        GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
        wall.transform.parent = transform;
        wall.transform.localPosition = position;
        wall.transform.localScale = scale;

        if (wallMaterial != null)
        {
            wall.GetComponent<Renderer>().material = wallMaterial;
        }
    }

    private void CreateInteriorWallsAndDoors(float floorOffset)
    {
        // N rooms on an axis give N - 1 partitions; width 10 with 2 rooms puts one wall at x = 0.
        float roomWidth = width / roomsInWidth;
        float roomDepth = depth / roomsInDepth;

        for (int i = 1; i < roomsInWidth; i++)
        {
            float xPos = -width / 2 + (i * roomWidth);
            CreateWall(new Vector3(xPos, floorOffset + height / 2, 0), new Vector3(wallThickness, height, depth));
            // Each door sits in the middle of the first room row along z.
            CreateDoor(new Vector3(xPos, floorOffset + doorHeight / 2, -depth / 2 + roomDepth / 2), Direction.Vertical);
        }

        for (int i = 1; i < roomsInDepth; i++)
        {
            float zPos = -depth / 2 + (i * roomDepth);
            CreateWall(new Vector3(0, floorOffset + height / 2, zPos), new Vector3(width, height, wallThickness));
            // Each door sits in the middle of the first room column along x.
            CreateDoor(new Vector3(-width / 2 + roomWidth / 2, floorOffset + doorHeight / 2, zPos));
        }
    }

    private void CreateDoor(Vector3 position, Direction direction = Direction.Horizontal)
    {
        GameObject door = GameObject.CreatePrimitive(PrimitiveType.Cube);
        door.transform.parent = transform;
        door.transform.localPosition = position;
        // Door width runs along its wall, as the windows' does.
        door.transform.localScale = (direction == Direction.Horizontal)
            ? new Vector3(doorWidth, doorHeight, wallThickness)
            : new Vector3(wallThickness, doorHeight, doorWidth);

        if (doorMaterial != null)
        {
            door.GetComponent<Renderer>().material = doorMaterial;
        }
    }

    private void CreateRoof(Vector3 position, Vector3 scale)
    {
        GameObject roof = GameObject.CreatePrimitive(PrimitiveType.Cube);
        roof.transform.parent = transform;
        roof.transform.localPosition = position;
        roof.transform.localScale = scale;

        if (roofMaterial != null)
        {
            roof.GetComponent<Renderer>().material = roofMaterial;
        }
    }
}
