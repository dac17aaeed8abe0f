/*
 * Reads and writes a line-based level text format and rebuilds level objects from it. FromString
 * splits the text into lines, converts v.2.0 text to the v.3.0 layout first, then sends each line
 * to one of the parameter classes based on the last bracketed section header. Each parameter
 * class's string constructor and ToString use the same field order. LevelBase.ToString writes the
 * same sections back, so its output can be passed to FromString. CreateObjects needs the parameter
 * arrays filled, as FromString does; it clears child objects and calls the overridable Create
 * methods in a fixed order, with zones before zone objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

public class LevelBase : MonoBehaviour {

    [HideInInspector]
    public float heightParameter;
    [HideInInspector]
    public BombCountParameter bombCountParameter = new BombCountParameter(0, 0, 0, false);
    [HideInInspector]
    public int requiredGreenZoneCount;
    /// <summary>
    /// Two values written on one line under the POINTS section; FromString replaces the array with
    /// a new two-element one.
    /// </summary>
    public int[] starPoints = new int[2];
    protected CameraStartPosition cameraStartPosition;
    /// <summary>
    /// In this class these arrays are filled only by FromString, while ToString and CreateObjects
    /// loop over them, so they must be non-null before either runs.
    /// </summary>
    protected BeamParameter[] beamParameters;
    protected ZoneParameter[] zoneParameters;
    protected PileParameter[] pileParameters;
    protected DecorParameter[] decorParameters;
    protected ZoneObjectParameter[] zoneObjectParameters;

    public virtual void Clear() 
    {
		// Children are copied to a list first because destroying them while iterating the
		// transform would change the collection being enumerated.
		List<GameObject> list = new List<GameObject>();
        foreach (Transform child in transform) {
            list.Add(child.gameObject);
        }
        foreach (GameObject o in list) {
            DestroyImmediate(o);
        }
    }

	/// <summary>
	/// Builds the v.3.0 text one section at a time. Each list entry gets a trailing " // name_NN"
	/// tag, which FromString removes by splitting on " //". Floats use the invariant culture so the
	/// decimal separator is always a dot.
	/// </summary>
	public override string ToString() 
	{
        string str = "[VERSION]\nv.3.0\n";

            str += "[" + FILE_MODE.BOMBS.ToString() + "]\n";
            str += bombCountParameter.ToString() + "\n";

        str += "[" + FILE_MODE.HEIGHT.ToString() + "]\n";
        str += heightParameter.ToString(CultureInfo.InvariantCulture) + "\n";

        str += "[" + FILE_MODE.CAMERA.ToString() + "]\n";
        str += cameraStartPosition.ToString() + "\n";

        int i = 0;
        str += "[" + FILE_MODE.BEAMS.ToString() + "]\n";
        foreach (BeamParameter beam in beamParameters) {
            // The post-increment numbers entries from 00 with at least two digits, so entry 7
            // becomes beam_07 and entry 123 stays beam_123.
            str += beam.ToString() + " // beam_" + (i++).ToString("00") + "\n";
        }

        str += "[" + FILE_MODE.ZONES_COUNT.ToString() + "]\n";
        str += requiredGreenZoneCount.ToString() + "\n";

        i = 0;
        str += "[" + FILE_MODE.ZONES.ToString() + "]\n";
        foreach (ZoneParameter zone in zoneParameters) {
            str += zone.ToString() + " // zone_" + (i++).ToString("00") + "\n";
        }

        i = 0;
        str += "[" + FILE_MODE.PILES.ToString() + "]\n";
        foreach (PileParameter pile in pileParameters) {
            str += pile.ToString() + " // pile_" + (i++).ToString("00") + "\n";
        }

        i = 0;
        str += "[" + FILE_MODE.DECOR.ToString() + "]\n";
        foreach (DecorParameter decor in decorParameters) {
            str += decor.ToString() + " // decor_" + (i++).ToString("00") + "\n";
        }

        i = 0;
        str += "[" + FILE_MODE.ZONE_OBJ.ToString() + "]\n";
        foreach (ZoneObjectParameter zoneObj in zoneObjectParameters) {
            str += zoneObj.ToString() + " // zone_object_" + (i++).ToString("00") + "\n";
        }

        str += "[" + FILE_MODE.POINTS.ToString() + "]\n";
        // Exactly two values separated by a space, matching what the POINTS branch of FromString
        // reads.
        str += starPoints[0].ToString() + " " + starPoints[1].ToString() + "\n";
        return str;
    }

    /// <summary>
    /// Rewrites old-format lines into v.3.0 lines. Old sections are bare keywords, and prefix
    /// records which section the following data lines belong to, with -1 meaning drop them. Only
    /// HEIGHT, CAMERA, BEAMS, ZONES and PILES are produced, so any other field keeps whatever value
    /// it had before FromString ran.
    /// </summary>
    string[] ConvertFrom2To3(string[] lines) {
        
        List<string> result = new List<string>();

        result.Add("[VERSION]");
        result.Add("v.3.0");
        int prefix = -1;
        for (int i = 0; i < lines.Length; i++) 
        {
            switch (lines[i]) {
                case "parameters":
                    result.Add("[HEIGHT]");
                    // The height is the first space-separated token of the line after the keyword,
                    // and i is advanced so that line is not processed again as data.
                    result.Add(lines[++i].Split(' ')[0]);
                    prefix = -1;
                    break;
                case "camera":
                    result.Add("[CAMERA]");
                    // The old camera data is not carried over: the default position 0 0 5 1 is
                    // written instead, and prefix -1 drops the old camera lines.
                    result.Add(new CameraStartPosition().ToString());
                    prefix = -1;
                    break;
                case "beams":
                    prefix = 0;
                    result.Add("[BEAMS]");
                    break;
                case "zones":
                    prefix = 2;
                    result.Add("[ZONES]");
                    break;
                // These old sections have no counterpart here, so their lines are discarded.
                case "triangles":
                    prefix = -1;
                    break;
                case "piles":
                    prefix = 1;
                    result.Add("[PILES]");
                    break;
                case "hints":
                    prefix = -1;
                    break;
                case "decor":
                    prefix = -1;
                    break;
                case "anim":
                    prefix = -1;
                    break;
                default:
                    switch (prefix) 
                    {
                        case 0:
                            string[] items = lines[i].Split(' ');
                            // Old beam lines keep all ten fields except field 2, the type, which
                            // is remapped through the table. Old 3 becomes 1, old 4 becomes 2, and
                            // 0, 1, 2, 5 and 6 become 0. An old type outside 0 to 6 throws
                            // IndexOutOfRangeException.
                            result.Add(items[0] + " " + items[1] + " " + (new int[] {0, 0, 0, 1, 2, 0, 0})[int.Parse(items[2])] + " " + items[3] + " " + items[4] + " " + items[5] + " " + items[6] + " " + items[7] + " " + items[8] + " " + items[9]);
                            break;
                        case 1:
                            // Pile lines already have the v.3.0 layout and pass through unchanged.
                            result.Add(lines[i]);
                            break;
                        case 2:
                            items = lines[i].Split(' ');
                            // The first seven fields are copied as they are, and the type
                            // collapses to two values. An old 0 or 1 becomes 0, and anything from
                            // 2 up becomes 1, so 3 becomes 1.
                            result.Add(items[0] + " " + items[1] + " " + items[2] + " " + items[3] + " " + items[4] + " " + items[5] + " " + items[6] + " " + (int.Parse(items[7]) < 2 ? "0" : "1"));
                            break;
                        
                    }
                    break;
            }

        }

        return result.ToArray();
    }

    /// <summary>
    /// List sections replace the five parameter arrays wholesale. Scalar fields change only when
    /// their section appears, so text without a BOMBS section leaves bombCountParameter as it was.
    /// </summary>
    public void FromString(string data) 
    {

        // Splits on newline only. The version check compares the whole first line, so v.2.0 text
        // must start with exactly that line.
        string[] lines = Regex.Split(data, "\n");
        if (lines[0] == "v.2.0") {
            lines = ConvertFrom2To3(lines);
        }

        List<BeamParameter> beamParams = new List<BeamParameter>();
        List<ZoneParameter> zoneParams = new List<ZoneParameter>();
        List<PileParameter> pileParams = new List<PileParameter>();
        List<DecorParameter> decorParams = new List<DecorParameter>();
        List<ZoneObjectParameter> zoneObjParams = new List<ZoneObjectParameter>();


        FILE_MODE currentMode = FILE_MODE.DEFAULT;

        foreach (string rawLine in lines) {

            // Only the part before the first " //" is parsed, which drops the " // name_NN" tag
            // that ToString appends.
            string[] lineParts = Regex.Split(rawLine, " //");

            string line = lineParts[0];
            if (string.IsNullOrEmpty(line)) continue;

            switch (line) {
                default:
                    // A line starting with '[' is a header and is compared against every FILE_MODE
                    // name from 0 to TOTAL. An unmatched header leaves the previous mode in
                    // effect, so the lines after it go to the earlier section.
                    if (line[0] == '[') 
                    {
                        for (int i = 0; i <= (int)FILE_MODE.TOTAL; i++) 
                        {
                            if (line == "[" + ((FILE_MODE)i).ToString() + "]") 
                            {
                                currentMode = (FILE_MODE)i;
                            }
                        }
                        break;
                    }
                    // Data lines under a mode with no case here, such as the version line after
                    // [VERSION], are ignored.
                    switch (currentMode) {
                        // Single-value sections are overwritten by each of their lines, so the
                        // last line wins. List sections append one entry per line.
                        case FILE_MODE.BOMBS:
                            bombCountParameter = new BombCountParameter(line);
                            break;
                        case FILE_MODE.HEIGHT:
                            heightParameter = float.Parse(line, CultureInfo.InvariantCulture);
                            break;
                        case FILE_MODE.CAMERA:
                            cameraStartPosition = new CameraStartPosition(line);
                            break;
                        case FILE_MODE.BEAMS:
                            beamParams.Add(new BeamParameter(line));
                            break;
                        case FILE_MODE.ZONES:
                            zoneParams.Add(new ZoneParameter(line));
                            break;
                        case FILE_MODE.ZONES_COUNT:
                            requiredGreenZoneCount = int.Parse(line);
                            break;
                        case FILE_MODE.ZONE_OBJ:
                            zoneObjParams.Add(new ZoneObjectParameter(line));
                            break;
                        case FILE_MODE.PILES:
                            pileParams.Add(new PileParameter(line));
                            break;
                        case FILE_MODE.DECOR:
                            decorParams.Add(new DecorParameter(line));
                            break;
                        case FILE_MODE.POINTS:
                            // A new array is made per line. A missing second value stays 0, so
                            // "150" gives 150 and 0, and extra values are ignored.
                            starPoints = new int[2];
                            string[] items = line.Split(' ');
                            if (items.Length >= 1) {
                                starPoints[0] = int.Parse(items[0]);
                            }
                            if (items.Length >= 2) {
                                starPoints[1] = int.Parse(items[1]);
                            }
                            break;
                    }
                    break;
            }
        }

        // Arrays are replaced even when empty, so a section absent from the text ends up with zero
        // entries rather than keeping the old ones.
        beamParameters = beamParams.ToArray();
        zoneParameters = zoneParams.ToArray();
        pileParameters = pileParams.ToArray();
        decorParameters = decorParams.ToArray();
        zoneObjectParameters = zoneObjParams.ToArray();
    }

    /// <summary>
    /// These are hooks for subclasses. The base versions create nothing and return null, so
    /// CreateObjects on a plain LevelBase only clears children.
    /// </summary>
    protected virtual Object CreateBeam(BeamParameter parameters) { return null; }

    protected virtual Object CreateZone(ZoneParameter parameters) { return null; }

    protected virtual Object CreateZoneObject(ZoneObjectParameter parameters, List<Object> zones) { return null; }

    protected virtual Object CreatePile(PileParameter parameters) { return null; }

    protected virtual Object CreateDecor(DecorParameter parameters) { return null; }

    protected virtual void CreateObjects() {
        // Clear runs first so a rebuild does not add to the objects from an earlier build.
        Clear();
        foreach (BeamParameter beam in beamParameters) {
            CreateBeam(beam);
        }
        // Zone results are kept in zoneParameters order, so index n matches zone_n in the text.
        // Every zone object receives the whole list, which holds null wherever CreateZone returned
        // null.
        List<Object> zoneObjs = new List<Object>();
        foreach (ZoneParameter zone in zoneParameters) {
            zoneObjs.Add(CreateZone(zone));
        }
        foreach (ZoneObjectParameter zoneObjParam in zoneObjectParameters) {
            CreateZoneObject(zoneObjParam, zoneObjs);
        }
        foreach (PileParameter pile in pileParameters) {
            CreatePile(pile);
        }
        foreach (DecorParameter decor in decorParameters) {
            CreateDecor(decor);
        }
    }
}

/// <summary>
/// One beam line holds length, width, the type as an integer, position x y z, rotation x y z, and a
/// strut flag where any nonzero value means true. Fields must be separated by single spaces, and
/// floats use a dot as the decimal separator.
/// </summary>
public class BeamParameter
{
    public float length;
    public float width;
    public BEAM_TYPE type;
    public Vector3 position;
    public Vector3 rotation;
    public bool isStrut;

    public BeamParameter(string data)
    {
        string[] items = (data).Split(' ');
        length = float.Parse(items[0], CultureInfo.InvariantCulture);
        width = float.Parse(items[1], CultureInfo.InvariantCulture);
        type = (BEAM_TYPE)int.Parse(items[2]);
        position = new Vector3(float.Parse(items[3], CultureInfo.InvariantCulture), float.Parse(items[4], CultureInfo.InvariantCulture), float.Parse(items[5], CultureInfo.InvariantCulture));
        rotation = new Vector3(float.Parse(items[6], CultureInfo.InvariantCulture), float.Parse(items[7], CultureInfo.InvariantCulture), float.Parse(items[8], CultureInfo.InvariantCulture));
        isStrut = int.Parse(items[9]) == 0 ? false : true;
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}", length, width, (int)type, position.x, position.y, position.z, rotation.x, rotation.y, rotation.z, isStrut ? 1 : 0);
    }
}

/// <summary>
/// Eight fields: position, dimensions, a single angle and an integer type, in the order the
/// constructor reads them and ToString writes them.
/// </summary>
public class ZoneParameter
{
    public Vector3 position;
    public Vector3 dimentions;
    public float angle;
    public int type;

    public ZoneParameter(string data)
    {
        string[] items = data.Split(' ');
        position = new Vector3(float.Parse(items[0], CultureInfo.InvariantCulture), float.Parse(items[1], CultureInfo.InvariantCulture), float.Parse(items[2], CultureInfo.InvariantCulture));
        dimentions = new Vector3(float.Parse(items[3], CultureInfo.InvariantCulture), float.Parse(items[4], CultureInfo.InvariantCulture), float.Parse(items[5], CultureInfo.InvariantCulture));
        angle = float.Parse(items[6], CultureInfo.InvariantCulture);
        type = int.Parse(items[7]);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6} {7}", position.x, position.y, position.z, dimentions.x, dimentions.y, dimentions.z, angle, type);
    }
}

/// <summary>
/// Nine fields, starting with an integer id and ending with zone_id. The constructor and ToString
/// use the same order, so a parsed line is written back in the same layout.
/// </summary>
public class ZoneObjectParameter
{
    public int id;
    public Vector3 position;
    public Vector3 dimentions;
    public float angle;
    public int zone_id;

    public ZoneObjectParameter(string data)
    {
        string[] items = data.Split(' ');
        id = int.Parse(items[0]);
        position = new Vector3(float.Parse(items[1], CultureInfo.InvariantCulture), float.Parse(items[2], CultureInfo.InvariantCulture), float.Parse(items[3], CultureInfo.InvariantCulture));
        dimentions = new Vector3(float.Parse(items[4], CultureInfo.InvariantCulture), float.Parse(items[5], CultureInfo.InvariantCulture), float.Parse(items[6], CultureInfo.InvariantCulture));
        angle = float.Parse(items[7], CultureInfo.InvariantCulture);
        zone_id = int.Parse(items[8]);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6} {7} {8}", id, position.x, position.y, position.z, dimentions.x, dimentions.y, dimentions.z, angle, zone_id);
    }
}

/// <summary>
/// Seven fields: width, then the position and rotation vectors. v.2.0 pile lines reach this
/// constructor unchanged.
/// </summary>
public class PileParameter
{
    public float width;
    public Vector3 position;
    public Vector3 rotation;

    public PileParameter(string data)
    {
        string[] items = data.Split(' ');
        width = float.Parse(items[0], CultureInfo.InvariantCulture);
        position = new Vector3(float.Parse(items[1], CultureInfo.InvariantCulture), float.Parse(items[2], CultureInfo.InvariantCulture), float.Parse(items[3], CultureInfo.InvariantCulture));
        rotation = new Vector3(float.Parse(items[4], CultureInfo.InvariantCulture), float.Parse(items[5], CultureInfo.InvariantCulture), float.Parse(items[6], CultureInfo.InvariantCulture));
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6}", width, position.x, position.y, position.z, rotation.x, rotation.y, rotation.z);
    }
}

/// <summary>
/// Ten fields: an integer id, then position, dimensions and angle, with the angle stored as three
/// components, unlike ZoneParameter's single angle.
/// </summary>
public class DecorParameter
{
    public int id;
    public Vector3 position;
    public Vector3 dimentions;
    public Vector3 angle;

    public DecorParameter(string data)
    {
        string[] items = data.Split(' ');
        id = int.Parse(items[0]);
        position = new Vector3(float.Parse(items[1], CultureInfo.InvariantCulture), float.Parse(items[2], CultureInfo.InvariantCulture), float.Parse(items[3], CultureInfo.InvariantCulture));
        dimentions = new Vector3(float.Parse(items[4], CultureInfo.InvariantCulture), float.Parse(items[5], CultureInfo.InvariantCulture), float.Parse(items[6], CultureInfo.InvariantCulture));
        angle = new Vector3(float.Parse(items[7], CultureInfo.InvariantCulture), float.Parse(items[8], CultureInfo.InvariantCulture), float.Parse(items[9], CultureInfo.InvariantCulture));
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}", id, position.x, position.y, position.z, dimentions.x, dimentions.y, dimentions.z, angle.x, angle.y, angle.z);
    }
}

public class BombCountParameter 
{
    public int greenCount;
    public int redCount;
    public int yellowCount;
    public bool destroyAll;

    public BombCountParameter(int greenCount, int redCount, int yellowCount, bool destroyAll) {
        this.greenCount = greenCount;
        this.redCount = redCount;
        this.yellowCount = yellowCount;
        this.destroyAll = destroyAll;
    }

    public BombCountParameter(string data) 
    {
		string[] items = (data).Split(' ');
        greenCount = int.Parse(items[0]);
        redCount = int.Parse(items[1]);
        yellowCount = int.Parse(items[2]);
        // The fourth field is optional: "2 1 0" gives destroyAll false and "2 1 0 1" gives true,
        // and any nonzero value counts as true.
        destroyAll = (items.Length > 3 && int.Parse(items[3]) != 0);
    }

    public override string ToString()
    {
        // Always writes four fields, so a three-field line is written back with a trailing 0.
        return greenCount + " " + redCount + " " + yellowCount + " " + (destroyAll ? 1 : 0);
    }
}

public class LevelParameter 
{
    public float heightGreen;
    public float heightGold;
    public int[] bombs;

    public LevelParameter(string data)
    {
		string[] items = data.Split(' ');
        heightGreen = float.Parse(items[0], CultureInfo.InvariantCulture);
        heightGold = float.Parse(items[1], CultureInfo.InvariantCulture);

        // Every field after the first two is a bomb count. "1.5 2 3 0 1" yields heightGreen 1.5,
        // heightGold 2 and bombs [3, 0, 1], and with exactly two fields bombs is empty.
        bombs = new int[items.Length - 2];
        for (int i = 0; i < items.Length - 2; i++)
        {
            int bomb = int.Parse(items[2 + i]);
            bombs[i] = bomb;
        }

    }
}

public class CameraStartPosition 
{
    public float x;
    public float y;
    public float distance;
    public float height;

    /// <summary>
    /// Defaults are x 0, y 0, distance 5 and height 1. ConvertFrom2To3 writes these values in place
    /// of an old camera section.
    /// </summary>
    public CameraStartPosition() {

        x = 0;
        y = 0;
        distance = 5;
        height = 1;
    }

    public CameraStartPosition(float x, float y, float distance, float height)
    {
        this.x = x;
        this.y = y;
        this.distance = distance;
        this.height = height;
    }

    /// <summary>
    /// Four fields in the order x, y, distance, height, matching ToString.
    /// </summary>
    public CameraStartPosition(string data) 
    {
        string[] items = data.Split(' ');
        x = float.Parse(items[0], CultureInfo.InvariantCulture);
        y = float.Parse(items[1], CultureInfo.InvariantCulture);
        distance = float.Parse(items[2], CultureInfo.InvariantCulture);
        height = float.Parse(items[3], CultureInfo.InvariantCulture);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", x, y, distance, height);
    }
}
