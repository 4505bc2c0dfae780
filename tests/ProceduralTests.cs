/*
 * LoggedSceneTests is the base for fixtures that assert on logged messages. Its constructor resets
 * the engine, fixes 0.02 s frames and subscribes to Application.logMessageReceived, and Dispose
 * unsubscribes when xUnit ends each test. ProceduralTests uses it to check HouseBuilder's child
 * layout, MapGenerator's heights and splat weights, RandomTerrainGenerator, RandomObjectPlacer,
 * MeshReducer and LODDistanceSetter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Fresh scene per test, with the logged messages collected.
public abstract class LoggedSceneTests : IDisposable
{
    /// <summary>
    /// Each entry pairs the message with its type, and the stack trace is dropped.
    /// </summary>
    protected readonly List<(string msg, LogType type)> Logs = new();
    protected LoggedSceneTests() { EngineHost.Reset(); EngineHost.FrameTime = .02f; Application.logMessageReceived += Log; }
    void Log(string c, string s, LogType t) => Logs.Add((c, t));
    /// <summary>
    /// The event is static, so without this each finished test's handler would keep filling its old
    /// list.
    /// </summary>
    public void Dispose() => Application.logMessageReceived -= Log;
    protected static T Add<T>(string name = "go") where T : Component => new GameObject(name).AddComponent<T>();
    protected static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 1e-3f, $"{want} != {got}");
    /// <summary>
    /// Children are listed in sibling order, which is what the index-based layout checks rely on.
    /// </summary>
    protected static List<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
}

public class ProceduralTests : LoggedSceneTests
{
    [Fact]
    public void HouseBuilderBuildsDefaultHouseAndRebuildReplacesIt()
    {
        // Building twice destroys the first build's children instead of adding to them. The
        // default house has 22 children, with the front door at index 10 (2.5 tall, centred at
        // 1.25) and the roof last.
        var hb = Add<HouseBuilder>();
        hb.BuildHouse();
        var first = hb.transform.GetChild(0).gameObject;
        hb.BuildHouse();
        var c = Children(hb.transform);
        Assert.Equal(22, c.Count);
        Assert.True(first == null);
        Near(new Vector3(0, 1.25f, 3.7f), c[10].localPosition); // front door
        Near(new Vector3(2, 2.5f, 0.3f), c[10].localScale);
        Near(new Vector3(0, 4, 0), c[21].localPosition); // roof
        Near(new Vector3(11, 2, 9), c[21].localScale);
    }

    [Fact]
    public void HouseBuilderStacksFloorsWithOneRoofOnTop()
    {
        // Two floors of 17 parts plus one roof make 35. Floors are 3 apart: the upper door sits at
        // 1.25 + 3 and the roof at 4 + 3. Only one child has the roof's scale.
        var hb = Add<HouseBuilder>();
        hb.floors = 2; hb.roomsInWidth = 3; hb.roomsInDepth = 1; hb.windowsPerWall = 1;
        hb.BuildHouse();
        var c = Children(hb.transform);
        Assert.Equal(35, c.Count); // per floor 4 columns, 4 walls, 4 windows, door, 2 inner walls, 2 doors
        Assert.Single(c, t => Vector3.Distance(t.localScale, new Vector3(11, 2, 9)) < 1e-3f);
        Near(new Vector3(0, 7, 0), c[34].localPosition);
        Near(new Vector3(0, 4.25f, 3.7f), c[17 + 8].localPosition); // upper front door
        Near(new Vector3(.3f, 2.5f, 2), c[14].localScale); // door in a wall along z
    }

    [Fact]
    public void MapGeneratorGivesPerlinHeightsAndSplatWeights()
    {
        var terrain = Add<Terrain>();
        var mg = terrain.gameObject.AddComponent<MapGenerator>();
        // With a 128 × 40 × 128 terrain and scale 6, the height at (3, 5) is Perlin(5/128 × 6,
        // 3/128 × 6) × 40. In other words, noise's first coordinate comes from the heightmap's
        // second index.
        mg.terrainWidth = mg.terrainHeight = 128;
        mg.terrainDepth = 40;
        mg.scale = 6;
        mg.grassTexture = new Texture2D(1, 1);
        EngineHost.Frame();
        Assert.Empty(Logs);
        var td = terrain.terrainData;
        Near(new Vector3(128, 40, 128), td.size);
        Assert.Same(mg.grassTexture, td.splatPrototypes[0].texture);
        Assert.Equal(Mathf.PerlinNoise(5 / 128f * 6, 3 / 128f * 6) * 40, td.GetHeight(3, 5), 3);
        // The 512 x 512 alphamap reaches past the 129 x 129 heightmap: the edge sample counts.
        var a = td.GetAlphamaps(0, 0, td.alphamapWidth, td.alphamapHeight);
        float[] Weights(float h)
        {
            // Grass is 1 - h, rock h - 0.3 and snow h - 0.7, each clamped and then normalised. For
            // example, h = 0.5 gives .5, .2, 0, which becomes .714, .286, 0. The sum is never
            // zero, since grass is zero only at h ≥ 1, where rock is 0.7.
            float g = Mathf.Clamp01(1 - h), r = Mathf.Clamp01(h - .3f), s = Mathf.Clamp01(h - .7f);
            return new[] { g / (g + r + s), r / (g + r + s), s / (g + r + s) };
        }
        Assert.Equal(Weights(td.GetHeight(128, 5) / 40)[0], a[5, 300, 0], 4);
        for (int x = 0; x < td.alphamapWidth; x++)
            for (int y = 0; y < td.alphamapHeight; y++)
            {
                float[] w = Weights(td.GetHeight(x, y) / 40);
                // Alphamaps are indexed [row, column, layer], so y comes first.
                for (int i = 0; i < 3; i++) Assert.Equal(w[i], a[y, x, i], 4);
            }
    }

    /// <summary>
    /// This gives a flat 5 × 5 heightmap, 50 units tall, with only the centre sample raised.
    /// </summary>
    static Terrain TerrainOf5(float h22)
    {
        var t = Add<Terrain>();
        t.terrainData = new TerrainData { heightmapResolution = 5, size = new Vector3(4, 50, 4) };
        var h = new float[5, 5];
        h[2, 2] = h22;
        t.terrainData.SetHeights(0, 0, h);
        return t;
    }

    [Fact]
    public void RandomTerrainGeneratorTakesGrayscaleOfScaledPixel()
    {
        var g = Add<RandomTerrainGenerator>();
        g.terrain = TerrainOf5(0);
        g.heightmapTexture = new Texture2D(2, 2);
        for (int x = 0; x < 2; x++)
            for (int y = 0; y < 2; y++) { float v = x * .5f + y * .25f; g.heightmapTexture.SetPixel(x, y, new Color(v, v, v)); }
        EngineHost.Frame();
        var td = g.terrain.terrainData;
        Assert.Equal(0, td.GetHeight(2, 2), 2);
        Assert.Equal(25, td.GetHeight(4, 1), 2); // pixel (1, 0)
        Assert.Equal(12.5f, td.GetHeight(1, 3), 2); // pixel (0, 1)
        Assert.Equal(37.5f, td.GetHeight(3, 4), 2);
    }

    [Fact]
    public void RandomTerrainGeneratorWithoutTerrainOrTextureLogsAndChangesNothing()
    {
        // One generator has a texture but no terrain, and the other has a terrain but no texture.
        // Each logs one error, and the centre keeps .3 × 50 = 15.
        Add<RandomTerrainGenerator>().heightmapTexture = new Texture2D(2, 2);
        var g = Add<RandomTerrainGenerator>();
        g.terrain = TerrainOf5(.3f);
        EngineHost.Frame();
        Assert.Equal(new[] { LogType.Error, LogType.Error }, Logs.Select(l => l.type));
        Assert.Equal(15, g.terrain.terrainData.GetHeight(2, 2), 3);
    }

    [Fact]
    public void RandomObjectPlacerClearsAndPlacesInsideArea()
    {
        var p = Add<RandomObjectPlacer>();
        var old = new GameObject("old");
        old.transform.SetParent(p.transform);
        p.objectsToPlace = new[] { new GameObject("A"), new GameObject("B") };
        // Twelve copies drawn from both prefabs must land within half the area (±2 in x, ±3 in z)
        // at y = 2. They face +z until random rotation is allowed, after which at least one is
        // turned.
        p.numberOfObjects = 12; p.placementArea = new Vector2(4, 6); p.groundY = 2; p.allowRandomRotation = false;
        p.PlaceObjects();
        var c = Children(p.transform);
        Assert.True(old == null);
        Assert.Equal(12, c.Count);
        Assert.Contains(c, t => t.name.StartsWith("A"));
        Assert.Contains(c, t => t.name.StartsWith("B"));
        Assert.All(c, t =>
        {
            var q = t.position;
            Assert.True(Mathf.Abs(q.x) <= 2 && Mathf.Abs(q.z) <= 3 && Mathf.Abs(q.y - 2) < 1e-4f);
            Near(Vector3.forward, t.forward);
        });
        p.allowRandomRotation = true;
        p.PlaceObjects();
        c = Children(p.transform);
        Assert.Equal(12, c.Count);
        Assert.Contains(c, t => t.forward.z < .99f);
    }

    /// <summary>
    /// This is a cube whose shared mesh is replaced by one with the given vertex count and a single
    /// triangle.
    /// </summary>
    static GameObject WithMesh(int vertices)
    {
        var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[vertices], triangles = new[] { 0, 1, 2 } };
        return go;
    }

    [Fact]
    public void MeshReducerMakesSimplifiedChildWithCopyAndSameMaterial()
    {
        // With six vertices, the child gets its own mesh object with the same six vertices and
        // shares the parent's material, and nothing is logged.
        var go = WithMesh(6);
        go.AddComponent<MeshReducer>().SimplifyMesh();
        var child = go.transform.GetChild(0);
        Assert.Equal("Simplified Mesh", child.name);
        var mesh = child.GetComponent<MeshFilter>().sharedMesh;
        Assert.NotSame(go.GetComponent<MeshFilter>().sharedMesh, mesh);
        Assert.Equal(6, mesh.vertices.Length);
        Assert.Same(go.GetComponent<MeshRenderer>().sharedMaterial, child.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.Empty(Logs);
    }

    [Fact]
    public void MeshReducerLogsItsThreeErrorsAndMakesNoChild()
    {
        var noMesh = new GameObject("b");
        noMesh.AddComponent<MeshFilter>();
        // These are the three failing inputs: no MeshFilter, a filter without a mesh, and a
        // five-vertex mesh. Each logs exactly one error and adds no child.
        foreach (var go in new[] { new GameObject("a"), noMesh, WithMesh(5) })
        {
            Logs.Clear();
            go.AddComponent<MeshReducer>().SimplifyMesh();
            Assert.Equal(LogType.Error, Assert.Single(Logs).type);
            Assert.Equal(0, go.transform.childCount);
        }
    }

    /// <summary>
    /// Every LOD starts at .9, and the frame lets LODDistanceSetter run before its result is read.
    /// </summary>
    static LODGroup Group(int n)
    {
        var g = Add<LODGroup>();
        g.SetLODs(Enumerable.Repeat(new LOD { screenRelativeTransitionHeight = .9f }, n).ToArray());
        g.gameObject.AddComponent<LODDistanceSetter>();
        EngineHost.Frame();
        return g;
    }

    [Fact]
    public void LODDistanceSetterSetsSixTransitionHeights() =>
        Assert.Equal(new[] { .875f, .75f, .625f, .5f, .375f, .25f }, Group(6).GetLODs().Select(l => l.screenRelativeTransitionHeight));

    [Fact]
    public void LODDistanceSetterLeavesSmallerGroupUnchanged()
    {
        // Five LODs keep their .9 heights, and nothing is logged.
        Assert.Equal(new[] { .9f, .9f, .9f, .9f, .9f }, Group(5).GetLODs().Select(l => l.screenRelativeTransitionHeight));
        Assert.Empty(Logs);
    }
}
