using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    [Header("Terrain Settings")]
    public int terrainWidth = 512;
    public int terrainHeight = 512;
    public int terrainDepth = 100; // عمق ترین می‌تواند متغیر باشد
    public float scale = 20f; // هر چه بزرگتر، برجستگی‌ها نرم‌تر می‌شوند

    [Header("Biome Settings")]
    public Gradient biomeGradient; // تعیین بیوم‌های مختلف بر اساس ارتفاع

    [Header("Texture Settings")]
    public Texture2D grassTexture;
    public Texture2D rockTexture;
    public Texture2D snowTexture;

    private Terrain terrain;
    private TerrainData terrainData;

    void Start()
    {
        GenerateTerrain();
        // Must follow GenerateTerrain, which creates the terrainData used here.
        ApplyTextures();
    }

    void GenerateTerrain()
    {
        // Needs a Terrain component on this object.
        terrain = gameObject.GetComponent<Terrain>();
        terrainData = new TerrainData();
        // Unity rounds heightmap resolution to a power of two plus one; the default 512 gives 513.
        terrainData.heightmapResolution = terrainWidth + 1;
        // size is (x, vertical, z), so terrainDepth sets the height range and terrainHeight the z
        // length.
        terrainData.size = new Vector3(terrainWidth, terrainDepth, terrainHeight);
        
        terrain.terrainData = terrainData;

        // ایجاد نقشه ارتفاعی با استفاده از پرلین نویز
        float[,] heights = GenerateHeights();
        terrainData.SetHeights(0, 0, heights);
    }

    float[,] GenerateHeights()
    {
        float[,] heights = new float[terrainWidth, terrainHeight];

        for (int x = 0; x < terrainWidth; x++)
        {
            for (int y = 0; y < terrainHeight; y++)
            {
                // استفاده از نویز پرلین برای ایجاد سطوح طبیعی‌تر
                float xCoord = (float)x / terrainWidth * scale;
                float yCoord = (float)y / terrainHeight * scale;
                // PerlinNoise gives roughly 0 to 1, the same range SetHeights reads as a fraction
                // of size.y.
                float height = Mathf.PerlinNoise(xCoord, yCoord);

                // تنظیم ارتفاع
                heights[x, y] = height;
            }
        }
        return heights;
    }

    void ApplyTextures()
    {
        SplatPrototype[] splatPrototypes = new SplatPrototype[3];

        // تنظیم چندبافت مختلف بر اساس ارتفاع
        splatPrototypes[0] = new SplatPrototype { texture = grassTexture };
        splatPrototypes[1] = new SplatPrototype { texture = rockTexture };
        splatPrototypes[2] = new SplatPrototype { texture = snowTexture };

        terrainData.splatPrototypes = splatPrototypes;

        // ترکیب بافت‌ها بر اساس ارتفاع
        float[,,] splatMap = new float[terrainData.alphamapWidth, terrainData.alphamapHeight, 3];

        for (int y = 0; y < terrainData.alphamapHeight; y++)
        {
            for (int x = 0; x < terrainData.alphamapWidth; x++)
            {
                // GetHeight returns world units, so dividing by terrainDepth gives a 0 to 1
                // fraction.
                float height = terrainData.GetHeight(x, y) / terrainDepth;

                // At height 0.8 the weights are grass 0.2, rock 0.5 and snow 0.1, then rescaled to
                // add up to 1: 0.25, 0.625 and 0.125.
                splatMap[y, x, 0] = Mathf.Clamp01(1f - height); // چمن در سطح پایین‌تر
                splatMap[y, x, 1] = Mathf.Clamp01(height - 0.3f); // صخره در ارتفاعات متوسط
                splatMap[y, x, 2] = Mathf.Clamp01(height - 0.7f); // برف در نواحی بالاتر
                float total = splatMap[y, x, 0] + splatMap[y, x, 1] + splatMap[y, x, 2];
                for (int i = 0; i < 3; i++)
                {
                    splatMap[y, x, i] /= total;
                }
            }
        }

        terrainData.SetAlphamaps(0, 0, splatMap);
    }
}
