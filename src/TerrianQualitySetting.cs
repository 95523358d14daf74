/*
 * On Awake, applies terrain detail settings chosen by the current quality level index. Levels 0, 1
 * and 2 get progressively finer settings; any other level leaves the terrain as it was. Awake runs
 * once, so a later quality change is not reapplied.
 */
using UnityEngine;

public class TerrianQualitySetting : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Expects a Terrain on the same GameObject.
        var terrain = GetComponent<Terrain>();
        var level = QualitySettings.GetQualityLevel();
        switch (level)
        {
        case 0:
            terrain.basemapDistance = 50f;
            // A higher pixel error allows a coarser mesh: 150 at level 0, down to 10 at level 2.
            terrain.heightmapPixelError = 150f;
            // Arguments are the detail resolution and the resolution per patch; both grow with the
            // quality level.
            terrain.terrainData.SetDetailResolution(256, 8);
            terrain.terrainData.baseMapResolution = 256;
            break;

        case 1:
            terrain.basemapDistance = 100f;
            terrain.heightmapPixelError = 75f;
            terrain.terrainData.SetDetailResolution(512, 12);
            terrain.terrainData.baseMapResolution = 512;
            break;

        case 2:
            terrain.basemapDistance = 200f;
            terrain.heightmapPixelError = 10f;
            terrain.terrainData.SetDetailResolution(1024, 16);
            terrain.terrainData.baseMapResolution = 1024;
            break;

        // Levels above 2 keep whatever settings the terrain already had.
        default:
            break;
        }
    }
}
