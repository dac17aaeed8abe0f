/*
 * Stores level TextAssets as a per-location table of per-level slots, and looks one up by location
 * and level index.
 */
using UnityEngine;

[System.Serializable]
public class LocationLevels
{
    /// <summary>
    /// Sized to LEVEL_COUNT (20) when constructed.
    /// </summary>
    public TextAsset[] list = new TextAsset[CONST.LEVEL_COUNT];
}

public class AllLevels : MonoBehaviour
{

    public LocationLevels[] list = new LocationLevels[CONST.LOCATION_COUNT];

    public TextAsset GetLevel(int location, int level)
    {
        TextAsset ta = null;
        // Any index outside its count, such as location 4 or level -1, returns null instead of
        // throwing.
        if (location >= 0 && location < CONST.LOCATION_COUNT && level >= 0 && level < CONST.LEVEL_COUNT)
        {
            ta = list[location].list[level];
        }
        return ta;
    }
}
