/*
 * Sets the terrain's heights at Start from the grey values of a texture, stretched to fit the
 * heightmap resolution.
 */
using UnityEngine;

public class RandomTerrainGenerator : MonoBehaviour
{
    
    public Terrain terrain;
    public Texture2D heightmapTexture;

    void Start()
    {
        if (terrain == null || heightmapTexture == null)
        {
            Debug.LogError("Terrain یا تصویر هوایی تنظیم نشده است!");
            return;
        }

        TerrainData terrainData = terrain.terrainData;
        int terrainWidth = terrainData.heightmapResolution;
        int terrainHeight = terrainData.heightmapResolution;

        int textureWidth = heightmapTexture.width;
        int textureHeight = heightmapTexture.height;

        // Both sides use heightmapResolution, so the grid is square.
        float[,] heights = new float[terrainHeight, terrainWidth];

        for (int y = 0; y < terrainWidth; y++)
        {
            for (int x = 0; x < terrainHeight; x++)
            {
                // مقیاس کردن مختصات بافت برای همخوانی با اندازه ترین
                int textureX = Mathf.FloorToInt((float)y / terrainWidth * textureWidth);
                // Each sample maps to a scaled pixel; at resolution 513 with a 1024-wide texture,
                // sample 256 reads pixel floor(256 / 513 * 1024) = 511.
                int textureY = Mathf.FloorToInt((float)x / terrainHeight * textureHeight);

                // گرفتن مقدار خاکستری رنگ و تبدیل به ارتفاع
                Color pixelColor = heightmapTexture.GetPixel(textureX, textureY);
                // The first index is the terrain row and is filled from the texture's y. Grayscale
                // runs from 0 to 1, as SetHeights expects.
                heights[x, y] = pixelColor.grayscale;
            }
        }

        // اعمال نقشه ارتفاعی به ترین
        terrainData.SetHeights(0, 0, heights);
    }
}
