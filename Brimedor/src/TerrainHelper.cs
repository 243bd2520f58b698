using UnityEngine;

public static class TerrainHelper
{
    /// <summary>
    /// Returns one weight per terrain layer, in layer order. The index of each weight matches the
    /// texture order set on the terrain.
    /// </summary>
    public static float[] GetLayerWeights(this Terrain terrain, Vector3 position)
    {
        // Returns an array containing the relative mix of textures
        // on the main terrain at this world position.

        // The number of values in the array will equal the number
        // of textures added to the terrain.
        TerrainData terrainData = terrain.terrainData;
        Vector3 terrainPosition = terrain.transform.position;

        // Calculate which splat map cell the worldPos falls within (ignoring y)
        int mapX = (int)(((position.x - terrainPosition.x) / terrainData.size.x) * terrainData.alphamapWidth);
        // Truncating to int picks the cell the position falls in. A position outside the terrain
        // gives a cell index outside the alphamap.
        int mapZ = (int)(((position.z - terrainPosition.z) / terrainData.size.z) * terrainData.alphamapHeight);

        // Get the splat data for this cell as a 1x1xN 3d array (where N = number of textures)
        float[, ,]  splatMapData = terrainData.GetAlphamaps(mapX, mapZ, 1, 1);

        // Extract the 3D array data to a 1D array:
        float[] splatWeights = new float[splatMapData.GetUpperBound(2) + 1];

        for (int i = 0; i < splatWeights.Length; i++)
        {
            splatWeights[i] = splatMapData[0, 0, i];
        }

        return splatWeights;
    }

    /// <summary>
    /// If every weight is 0 or the array is empty, layer 0 is returned. When two weights tie, the
    /// lower index wins because the comparison is strict.
    /// </summary>
    public static int GetDominantLayer(this Terrain terrain, Vector3 position)
    {
        float[] layerWeights = terrain.GetLayerWeights(position);

        float bestLayerWeight = 0f;
        int bestLayerIndex = 0;

        for (int i = 0; i < layerWeights.Length; ++i)
        {
            if (layerWeights[i] > bestLayerWeight)
            {
                bestLayerIndex = i;
                bestLayerWeight = layerWeights[i];
            }
        }

        return bestLayerIndex;
    }

    /// <summary>
    /// Only y is changed. SampleHeight is relative to the terrain, so the terrain's own y offset is
    /// added here.
    /// </summary>
    public static void SnapObjectToSurface(this Terrain terrain, Transform transform)
    {
        Vector3 position = transform.position;
        position.y = terrain.SampleHeight(position) + terrain.transform.position.y;
        transform.position = position;
    }
}
