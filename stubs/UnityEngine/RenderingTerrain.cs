// Plain stand-in of the Unity engine's terrain types (Terrain, TerrainData, SplatPrototype) written for this project; not Unity's code.
namespace UnityEngine
{
    /// <summary>
    /// Terrain data is kept in plain arrays with no engine-side checks, and each resolution setter,
    /// like setting splatPrototypes, swaps in zeroed arrays of the new size, so the old samples are
    /// dropped.
    /// </summary>
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    // Heights are [y, x], 0..1 of size.y; alphamaps are [y, x, layer].
    public class TerrainData : Object
    {
        float[,] heights = new float[33, 33];
        float[,,] alphamaps = new float[512, 512, 0];
        SplatPrototype[] splats = new SplatPrototype[0];

        public Vector3 size = Vector3.one;

        public int heightmapResolution { get => heights.GetLength(0); set => heights = new float[value, value]; }
        public int alphamapResolution { get => alphamaps.GetLength(0); set => alphamaps = new float[value, value, alphamapLayers]; }
        public int alphamapWidth => alphamapResolution;
        public int alphamapHeight => alphamapResolution;
        public int alphamapLayers => alphamaps.GetLength(2);

        public SplatPrototype[] splatPrototypes
        {
            get => splats;
            set { splats = value; alphamaps = new float[alphamapResolution, alphamapResolution, value.Length]; }
        }

        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++) heights[yBase + y, xBase + x] = values[y, x];
        }

        // World height at a heightmap sample, x and y clamped to the heightmap as the engine does.
        public float GetHeight(int x, int y)
        {
            int last = heightmapResolution - 1;
            return heights[System.Math.Clamp(y, 0, last), System.Math.Clamp(x, 0, last)] * size.y;
        }

        public void SetAlphamaps(int xBase, int yBase, float[,,] map)
        {
            for (int y = 0; y < map.GetLength(0); y++)
                for (int x = 0; x < map.GetLength(1); x++)
                    for (int l = 0; l < map.GetLength(2); l++) alphamaps[yBase + y, xBase + x, l] = map[y, x, l];
        }

        public float[,,] GetAlphamaps(int xBase, int yBase, int width, int height)
        {
            var map = new float[height, width, alphamapLayers];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    for (int l = 0; l < alphamapLayers; l++) map[y, x, l] = alphamaps[yBase + y, xBase + x, l];
            return map;
        }
    }
}
