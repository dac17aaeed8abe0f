/*
 * Holds one level's outcome as defaulted fields: points, star count, four zone, height and bomb
 * checks, and two medals.
 */
using UnityEngine;

public class LevelResult {

    public int points = 0;
    public int starCount = 0;

    public bool greenZonesOk = false;
    public bool redZonesOk = false;
    public bool heightOk = false;
    public bool bombsOk = false;

    public bool zoneMedal = false;
    public bool bombMedal = false;
}
