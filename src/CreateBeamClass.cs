/*
 * Builds Unity meshes for beams that run along the local Y axis and are centred on the origin,
 * with the length given by endLengthBeam minus startLengthBeam. Two methods build a solid H-shaped
 * profile. One is straight; the other is split at a bend ring and weighted to two bones for
 * skinning. A third method builds a plain square box. Each method lists the distinct corner
 * positions, expands them into a per-face vertex array so every face carries its own flat normal,
 * then assigns matching normals, UVs and triangle indices. Side UVs come from the absolute start
 * and end positions, so meshes for consecutive segments of one beam continue the texture across
 * their joints.
 */
using UnityEngine;

/// <summary>
/// Holds no fields or caches: each call allocates a fresh Mesh, and the methods can be called in
/// any order.
/// </summary>
public static class CreateBeamClass
{

    /// <summary>
    /// Returns a straight H-profile beam of 72 vertices: 12 for each end cap and 48 for the 12
    /// rectangular side faces, four each. The profile spans ±widthBeam/2 on X and Z. The two
    /// flanges are the strips where |x| is at least widthBeam/4, and the web joining them is the
    /// strip where |z| is at most widthBeam/4. Only the difference between start and end shapes the
    /// geometry; their absolute values affect only the side UVs.
    /// </summary>
    public static Mesh SteelMesh(float startLengthBeam, float endLengthBeam, float widthBeam)
    {
        Mesh mesh = new Mesh();
        // With end below start this goes negative, the two cap rings swap heights, and every face
        // then winds opposite to the normal assigned to it.
        float lengthBeam = endLengthBeam - startLengthBeam;
        // Corners walk the H outline in order around its perimeter. P0–P11 lie at y =
        // −lengthBeam/2 and P12–P23 repeat them at +lengthBeam/2, so P(i+12) is always directly
        // above P(i). The side-face expansion below, including the wrap from P11 back to P0,
        // depends on this order.
        Vector3[] partialVertices =
        {
            new Vector3(widthBeam/2, -lengthBeam/2, widthBeam/2),           //P0
            new Vector3(widthBeam/2, -lengthBeam/2, -widthBeam/2),          //P1
            new Vector3(widthBeam/4, -lengthBeam/2, -widthBeam/2),          //P2
            new Vector3(widthBeam/4, -lengthBeam/2, -widthBeam/4),          //P3
            new Vector3(-widthBeam/4, -lengthBeam/2, -widthBeam/4),         //P4
            new Vector3(-widthBeam/4, -lengthBeam/2, -widthBeam/2),         //P5
            new Vector3(-widthBeam/2, -lengthBeam/2, -widthBeam/2),         //P6
            new Vector3(-widthBeam/2, -lengthBeam/2, widthBeam/2),          //P7
            new Vector3(-widthBeam/4, -lengthBeam/2, widthBeam/2),          //P8
            new Vector3(-widthBeam/4, -lengthBeam/2, widthBeam/4),          //P9
            new Vector3(widthBeam/4, -lengthBeam/2, widthBeam/4),           //P10
            new Vector3(widthBeam/4, -lengthBeam/2, widthBeam/2),           //P11
            new Vector3(widthBeam/2, lengthBeam/2, widthBeam/2),            //P12
            new Vector3(widthBeam/2, lengthBeam/2, -widthBeam/2),           //P13
            new Vector3(widthBeam/4, lengthBeam/2, -widthBeam/2),           //P14
            new Vector3(widthBeam/4, lengthBeam/2, -widthBeam/4),           //P15
            new Vector3(-widthBeam/4, lengthBeam/2, -widthBeam/4),          //P16
            new Vector3(-widthBeam/4, lengthBeam/2, -widthBeam/2),          //P17
            new Vector3(-widthBeam/2, lengthBeam/2, -widthBeam/2),          //P18
            new Vector3(-widthBeam/2, lengthBeam/2, widthBeam/2),           //P19
            new Vector3(-widthBeam/4, lengthBeam/2, widthBeam/2),           //P20
            new Vector3(-widthBeam/4, lengthBeam/2, widthBeam/4),           //P21
            new Vector3(widthBeam/4, lengthBeam/2, widthBeam/4),            //P22
            new Vector3(widthBeam/4, lengthBeam/2, widthBeam/2),            //P23
        };
        // Cap vertices come first (0–11 bottom, 12–23 top), then one quad per outline edge in the
        // order bottom i, bottom i+1, top i, top i+1. The top ring is listed as P13, P12, P23, P22
        // … P14, which is the bottom outline mirrored in z (P0↔P1, P2↔P11, P3↔P10 and so on).
        // Because the H profile is symmetric in z, the bottom's triangle pattern shifted by 12
        // still covers the top cap, but with reversed winding, so the top faces up.
        Vector3[] vertices = {
            //Bottom Face
            partialVertices[0], partialVertices[1], partialVertices[2], partialVertices[3], partialVertices[4], partialVertices[5],
            partialVertices[6], partialVertices[7], partialVertices[8], partialVertices[9], partialVertices[10], partialVertices[11],
            //Top Face
            partialVertices[13], partialVertices[12], partialVertices[23], partialVertices[22], partialVertices[21],
            partialVertices[20], partialVertices[19], partialVertices[18], partialVertices[17], partialVertices[16],
            partialVertices[15], partialVertices[14],
            //External Background Face
            partialVertices[0], partialVertices[1], partialVertices[12], partialVertices[13],
            partialVertices[1], partialVertices[2], partialVertices[13], partialVertices[14],
            partialVertices[2], partialVertices[3], partialVertices[14], partialVertices[15],
            partialVertices[3], partialVertices[4], partialVertices[15], partialVertices[16],
            partialVertices[4], partialVertices[5], partialVertices[16], partialVertices[17],
            partialVertices[5], partialVertices[6], partialVertices[17], partialVertices[18],
            partialVertices[6], partialVertices[7], partialVertices[18], partialVertices[19],
            partialVertices[7], partialVertices[8], partialVertices[19], partialVertices[20],
            partialVertices[8], partialVertices[9], partialVertices[20], partialVertices[21],
            partialVertices[9], partialVertices[10], partialVertices[21], partialVertices[22],
            partialVertices[10], partialVertices[11], partialVertices[22], partialVertices[23],
            partialVertices[11], partialVertices[0], partialVertices[23], partialVertices[12],
        };
        // Unity checks the lengths of normals and uv, and the triangle indices, against the vertex
        // array, so vertices has to be assigned before them.
        mesh.vertices = vertices;
        // One normal per vertex, in the same order as vertices. Each side quad takes the outward
        // axis of its edge. For example, edge P2→P3 lies on x = widthBeam/4 on the inner side of
        // the +X flange, so it faces −X. Any change to the vertex order needs these reordered in
        // step.
        Vector3[] normals = {
            //Bottom Face
            -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up,
            -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up,
            //Top Face
            Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up,
            Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up,
            //External Background Face
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward
        };
        mesh.normals = normals;

        // One widthBeam of beam length maps to 0.2 in U. t0 and t1 use the absolute start and end,
        // so two segments sharing an endpoint meet at the same U. Example: widthBeam 0.5, start 1
        // and end 3 give xTexTo 0.4, t0 0.4 and t1 1.2. A widthBeam of zero makes xTexTo infinite,
        // and t0 and t1 then become infinite, or NaN when the position is zero.
        float xTexTo = 0.2f / widthBeam;
        float t0 = startLengthBeam * xTexTo;
        float t1 = endLengthBeam * xTexTo;
        // V is split into 24 steps. The top four (20/24 up to 1) hold the cap image, and the lower
        // twenty hold the unrolled side strip at one step per quarter of widthBeam. The full-width
        // faces P0→P1 and P6→P7 get 4 steps each, the web faces P3→P4 and P9→P10 get 2 each, and
        // the eight quarter-width faces get 1 each, totalling 20.
        float yTexTo = 1f / 24;
        // Entries 0–19 are fixed points on the cap grid in steps of 1/24. Entries 20–45 are (t0,
        // t1) pairs at each side-band boundary, descending from V 20/24 to 0 in outline-edge
        // order, so pair k bounds the face of edge P(k)→P(k+1).
        Vector2[] uvPartial = {
            new Vector2(0 * yTexTo, 24 * yTexTo),    //P0
            new Vector2(4 * yTexTo, 24 * yTexTo),    //P1
            new Vector2(8 * yTexTo, 24 * yTexTo),    //P2
            new Vector2(0 * yTexTo, 23 * yTexTo),    //P3
            new Vector2(1 * yTexTo, 23 * yTexTo),    //P4
            new Vector2(3 * yTexTo, 23 * yTexTo),    //P5
            new Vector2(4 * yTexTo, 23 * yTexTo),    //P6
            new Vector2(5 * yTexTo, 23 * yTexTo),    //P7
            new Vector2(7 * yTexTo, 23 * yTexTo),    //P8
            new Vector2(8 * yTexTo, 23 * yTexTo),    //P9
            new Vector2(0 * yTexTo, 21 * yTexTo),    //P10
            new Vector2(1 * yTexTo, 21 * yTexTo),    //P11
            new Vector2(3 * yTexTo, 21 * yTexTo),    //P12
            new Vector2(4 * yTexTo, 21 * yTexTo),    //P13
            new Vector2(5 * yTexTo, 21 * yTexTo),    //P14
            new Vector2(7 * yTexTo, 21 * yTexTo),    //P15
            new Vector2(8 * yTexTo, 21 * yTexTo),    //P16
            new Vector2(0 * yTexTo, 20 * yTexTo),    //P17
            new Vector2(4 * yTexTo, 20 * yTexTo),    //P18
            new Vector2(8 * yTexTo, 20 * yTexTo),    //P19
            new Vector2(t0, 20 * yTexTo),            //P20 Tex
            new Vector2(t1, 20 * yTexTo),            //P21 Tex
            new Vector2(t0, 16 * yTexTo),            //P22 Tex
            new Vector2(t1, 16 * yTexTo),            //P23 Tex
            new Vector2(t0, 15 * yTexTo),            //P24 Tex
            new Vector2(t1, 15 * yTexTo),            //P25 Tex
            new Vector2(t0, 14 * yTexTo),            //P26 Tex
            new Vector2(t1, 14 * yTexTo),            //P27 Tex
            new Vector2(t0, 12 * yTexTo),            //P28 Tex
            new Vector2(t1, 12 * yTexTo),            //P29 Tex
            new Vector2(t0, 11 * yTexTo),            //P30 Tex
            new Vector2(t1, 11 * yTexTo),            //P31 Tex
            new Vector2(t0, 10 * yTexTo),            //P32 Tex
            new Vector2(t1, 10 * yTexTo),            //P33 Tex
            new Vector2(t0, 6 * yTexTo),             //P34 Tex
            new Vector2(t1, 6 * yTexTo),             //P35 Tex
            new Vector2(t0, 5 * yTexTo),             //P36 Tex
            new Vector2(t1, 5 * yTexTo),             //P37 Tex
            new Vector2(t0, 4 * yTexTo),             //P38 Tex
            new Vector2(t1, 4 * yTexTo),             //P39 Tex
            new Vector2(t0, 2 * yTexTo),             //P40 Tex
            new Vector2(t1, 2 * yTexTo),             //P41 Tex
            new Vector2(t0, 1 * yTexTo),             //P42 Tex
            new Vector2(t1, 1 * yTexTo),             //P43 Tex
            new Vector2(t0, 0 * yTexTo),             //P44 Tex
            new Vector2(t1, 0 * yTexTo),             //P45 Tex
        };
        // Cap corners are placed by position: U = (widthBeam/2 − z)·4/widthBeam steps and V = 22 +
        // x·4/widthBeam steps. For example, P3 at (w/4, −w/4) gets entry 5, which is (3, 23)/24.
        // The top reuses the same list, so its image is the z-mirror of the bottom's. Each side
        // quad gets U = t0 on its bottom pair and U = t1 on its top pair, and neighbouring faces
        // share V along their common edge.
        Vector2[] uv = {
            //Bottom Face
            uvPartial[0], uvPartial[1], uvPartial[6], uvPartial[5], uvPartial[12], uvPartial[13],
            uvPartial[18], uvPartial[17], uvPartial[10], uvPartial[11], uvPartial[4], uvPartial[3],
            //Top Face
            uvPartial[0], uvPartial[1], uvPartial[6], uvPartial[5], uvPartial[12], uvPartial[13],
            uvPartial[18], uvPartial[17], uvPartial[10], uvPartial[11], uvPartial[4], uvPartial[3],
            //External Background Face
            uvPartial[20], uvPartial[22],
            uvPartial[21], uvPartial[23],
            uvPartial[22], uvPartial[24],
            uvPartial[23], uvPartial[25],
            uvPartial[24], uvPartial[26],
            uvPartial[25], uvPartial[27],
            uvPartial[26], uvPartial[28],
            uvPartial[27], uvPartial[29],
            uvPartial[28], uvPartial[30],
            uvPartial[29], uvPartial[31],
            uvPartial[30], uvPartial[32],
            uvPartial[31], uvPartial[33],
            uvPartial[32], uvPartial[34],
            uvPartial[33], uvPartial[35],
            uvPartial[34], uvPartial[36],
            uvPartial[35], uvPartial[37],
            uvPartial[36], uvPartial[38],
            uvPartial[37], uvPartial[39],
            uvPartial[38], uvPartial[40],
            uvPartial[39], uvPartial[41],
            uvPartial[40], uvPartial[42],
            uvPartial[41], uvPartial[43],
            uvPartial[42], uvPartial[44],
            uvPartial[43], uvPartial[45],
        };
        mesh.uv = uv;

        // Each cap is fanned into ten triangles, which is 12 − 2 for its 12-corner outline. Each
        // side quad at base b becomes (b, b+1, b+3) and (b+3, b+2, b), i.e. bottom i, bottom i+1,
        // top i+1 and back. For the first quad the edge cross product (b+1 − b)×(b+3 − b) works
        // out to (widthBeam·lengthBeam, 0, 0), pointing along +X to match its normal. The highest
        // index is 71, the last vertex.
        int[] triangles = {
            //Bottom Face
            0, 11, 10,
            0, 10, 3,
            0, 3, 1,
            1, 3, 2,
            10, 9, 3,
            3, 9, 4,
            4, 6, 5,
            9, 6, 4,
            9, 7, 6,
            8, 7, 9,
            //Top Face
            12, 23, 22,
            12, 22, 15,
            12, 15, 13,
            13, 15, 14,
            22, 21, 15,
            15, 21, 16,
            16, 18, 17,
            21, 18, 16,
            21, 19, 18,
            20, 19, 21,
            //External Background Face
            24, 25, 27, 27, 26, 24,
            28, 29, 31, 31, 30, 28,
            32, 33, 35, 35, 34, 32,
            36, 37, 39, 39, 38, 36,
            40, 41, 43, 43, 42, 40,
            44, 45, 47, 47, 46, 44,
            48, 49, 51, 51, 50, 48,
            52, 53, 55, 55, 54, 52,
            56, 57, 59, 59, 58, 56,
            60, 61, 63, 63, 62, 60,
            64, 65, 67, 67, 66, 64,
            68, 69, 71, 71, 70, 68,
        };
        // Unity recomputes the mesh bounds when triangles are assigned, so the returned mesh's
        // bounds already enclose the beam.
        mesh.triangles = triangles;

        return mesh;
    }

    /// <summary>
    /// Builds the same H-profile beam as SteelMesh, but with an extra ring of corners at local y =
    /// bendPosition that splits every side into a lower and an upper section, joined by a strip of
    /// zero height. The lower part is weighted to bone 0 and the upper part to bone 1, so when the
    /// two bones are posed apart the strip stretches across the gap at the bend. The result has 168
    /// vertices: 24 for the caps plus 12 for each of the 12 outline edges.
    /// </summary>
    public static Mesh SteelBendMesh(float startLengthBeam, float endLengthBeam, float bendPosition, float widthBeam)
    {
        Mesh mesh = new Mesh();
        float lengthBeam = endLengthBeam - startLengthBeam;
        // The mesh centre stands for the absolute position (start + end)/2, so adding bendPosition
        // gives the bend's absolute position along the beam. Example: start 1, end 3 and
        // bendPosition 0.5 give 2.5. This value feeds only the UV column t2.
        float bendFirstBeamCentre = (bendPosition + (startLengthBeam + endLengthBeam) / 2);
        // Three rings of twelve: P0–P11 at the bottom, P12–P23 at the bend and P24–P35 at the top,
        // each in the same perimeter order, so P(i+12) sits above P(i). bendPosition is measured
        // from the beam centre; for the two sections to stack without folding back over each other
        // it has to lie within ±lengthBeam/2.
        Vector3[] partialVertices =
        {
            new Vector3(widthBeam/2, -lengthBeam/2, widthBeam/2),           //P0
            new Vector3(widthBeam/2, -lengthBeam/2, -widthBeam/2),          //P1
            new Vector3(widthBeam/4, -lengthBeam/2, -widthBeam/2),          //P2
            new Vector3(widthBeam/4, -lengthBeam/2, -widthBeam/4),          //P3
            new Vector3(-widthBeam/4, -lengthBeam/2, -widthBeam/4),         //P4
            new Vector3(-widthBeam/4, -lengthBeam/2, -widthBeam/2),         //P5
            new Vector3(-widthBeam/2, -lengthBeam/2, -widthBeam/2),         //P6
            new Vector3(-widthBeam/2, -lengthBeam/2, widthBeam/2),          //P7
            new Vector3(-widthBeam/4, -lengthBeam/2, widthBeam/2),          //P8
            new Vector3(-widthBeam/4, -lengthBeam/2, widthBeam/4),          //P9
            new Vector3(widthBeam/4, -lengthBeam/2, widthBeam/4),           //P10
            new Vector3(widthBeam/4, -lengthBeam/2, widthBeam/2),           //P11
            new Vector3(widthBeam/2, bendPosition, widthBeam/2),            //P12
            new Vector3(widthBeam/2, bendPosition, -widthBeam/2),           //P13
            new Vector3(widthBeam/4, bendPosition, -widthBeam/2),           //P14
            new Vector3(widthBeam/4, bendPosition, -widthBeam/4),           //P15
            new Vector3(-widthBeam/4, bendPosition, -widthBeam/4),          //P16
            new Vector3(-widthBeam/4, bendPosition, -widthBeam/2),          //P17
            new Vector3(-widthBeam/2, bendPosition, -widthBeam/2),          //P18
            new Vector3(-widthBeam/2, bendPosition, widthBeam/2),           //P19
            new Vector3(-widthBeam/4, bendPosition, widthBeam/2),           //P20
            new Vector3(-widthBeam/4, bendPosition, widthBeam/4),           //P21
            new Vector3(widthBeam/4, bendPosition, widthBeam/4),            //P22
            new Vector3(widthBeam/4, bendPosition, widthBeam/2),            //P23
            new Vector3(widthBeam/2, lengthBeam/2, widthBeam/2),            //P24
            new Vector3(widthBeam/2, lengthBeam/2, -widthBeam/2),           //P25
            new Vector3(widthBeam/4, lengthBeam/2, -widthBeam/2),           //P26
            new Vector3(widthBeam/4, lengthBeam/2, -widthBeam/4),           //P27
            new Vector3(-widthBeam/4, lengthBeam/2, -widthBeam/4),          //P28
            new Vector3(-widthBeam/4, lengthBeam/2, -widthBeam/2),          //P29
            new Vector3(-widthBeam/2, lengthBeam/2, -widthBeam/2),          //P30
            new Vector3(-widthBeam/2, lengthBeam/2, widthBeam/2),           //P31
            new Vector3(-widthBeam/4, lengthBeam/2, widthBeam/2),           //P32
            new Vector3(-widthBeam/4, lengthBeam/2, widthBeam/4),           //P33
            new Vector3(widthBeam/4, lengthBeam/2, widthBeam/4),            //P34
            new Vector3(widthBeam/4, lengthBeam/2, widthBeam/2),            //P35
        };
        // Caps are built as in SteelMesh, with the top taken from the P24 ring in z-mirrored
        // order. Each outline edge then contributes three quads of four vertices: bottom to bend,
        // bend to bend, and bend to top. The bend-to-bend quad repeats the same corner pair on
        // both rows, so in the rest pose it has no area. Its separate vertex copies let its lower
        // row follow bone 0 and its upper row follow bone 1.
        Vector3[] vertices = {
            //Bottom Face
            partialVertices[0], partialVertices[1], partialVertices[2], partialVertices[3], partialVertices[4], partialVertices[5],
            partialVertices[6], partialVertices[7], partialVertices[8], partialVertices[9], partialVertices[10], partialVertices[11],
            //Top Face
            partialVertices[25], partialVertices[24], partialVertices[35], partialVertices[34], partialVertices[33],
            partialVertices[32], partialVertices[31], partialVertices[30], partialVertices[29], partialVertices[28],
            partialVertices[27], partialVertices[26],
            //External Background Face
            partialVertices[0], partialVertices[1], partialVertices[12], partialVertices[13],
            partialVertices[12], partialVertices[13], partialVertices[12], partialVertices[13],
            partialVertices[12], partialVertices[13], partialVertices[24], partialVertices[25],
            partialVertices[1], partialVertices[2], partialVertices[13], partialVertices[14],
            partialVertices[13], partialVertices[14], partialVertices[13], partialVertices[14],
            partialVertices[13], partialVertices[14], partialVertices[25], partialVertices[26],
            partialVertices[2], partialVertices[3], partialVertices[14], partialVertices[15],
            partialVertices[14], partialVertices[15], partialVertices[14], partialVertices[15],
            partialVertices[14], partialVertices[15], partialVertices[26], partialVertices[27],
            partialVertices[3], partialVertices[4], partialVertices[15], partialVertices[16],
            partialVertices[15], partialVertices[16], partialVertices[15], partialVertices[16],
            partialVertices[15], partialVertices[16], partialVertices[27], partialVertices[28],
            partialVertices[4], partialVertices[5], partialVertices[16], partialVertices[17],
            partialVertices[16], partialVertices[17], partialVertices[16], partialVertices[17],
            partialVertices[16], partialVertices[17], partialVertices[28], partialVertices[29],
            partialVertices[5], partialVertices[6], partialVertices[17], partialVertices[18],
            partialVertices[17], partialVertices[18], partialVertices[17], partialVertices[18],
            partialVertices[17], partialVertices[18], partialVertices[29], partialVertices[30],
            partialVertices[6], partialVertices[7], partialVertices[18], partialVertices[19],
            partialVertices[18], partialVertices[19], partialVertices[18], partialVertices[19],
            partialVertices[18], partialVertices[19], partialVertices[30], partialVertices[31],
            partialVertices[7], partialVertices[8], partialVertices[19], partialVertices[20],
            partialVertices[19], partialVertices[20], partialVertices[19], partialVertices[20],
            partialVertices[19], partialVertices[20], partialVertices[31], partialVertices[32],
            partialVertices[8], partialVertices[9], partialVertices[20], partialVertices[21],
            partialVertices[20], partialVertices[21], partialVertices[20], partialVertices[21],
            partialVertices[20], partialVertices[21], partialVertices[32], partialVertices[33],
            partialVertices[9], partialVertices[10], partialVertices[21], partialVertices[22],
            partialVertices[21], partialVertices[22], partialVertices[21], partialVertices[22],
            partialVertices[21], partialVertices[22], partialVertices[33], partialVertices[34],
            partialVertices[10], partialVertices[11], partialVertices[22], partialVertices[23],
            partialVertices[22], partialVertices[23], partialVertices[22], partialVertices[23],
            partialVertices[22], partialVertices[23], partialVertices[34], partialVertices[35],
            partialVertices[11], partialVertices[0], partialVertices[23], partialVertices[12],
            partialVertices[23], partialVertices[12], partialVertices[23], partialVertices[12],
            partialVertices[23], partialVertices[12], partialVertices[35], partialVertices[24],
        };
        mesh.vertices = vertices;
        // Twelve identical normals per outline edge, one for each vertex of its three quads, in
        // the same edge order as SteelMesh. The zero-height middle quad takes the same normal as
        // the two faces it joins.
        Vector3[] normals = {
            //Bottom Face
            -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up,
            -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up,
            //Top Face
            Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up,
            Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up,
            //External Background Face
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
        };
        mesh.normals = normals;

        // Same U scale as SteelMesh, with t2 adding the U at the bend ring. With widthBeam 0.5,
        // start 1, end 3 and an absolute bend of 2.5, U runs from 0.4 to 1.0 on the lower section
        // and from 1.0 to 1.2 on the upper.
        float xTexTo = 0.2f / widthBeam;
        float t0 = startLengthBeam * xTexTo;
        float t1 = endLengthBeam * xTexTo;
        // t2 falls between t0 and t1 only while bendPosition stays within ±lengthBeam/2; a
        // bendPosition of 0 gives the U at the midpoint of the beam.
        float t2 = bendFirstBeamCentre * xTexTo;
        float yTexTo = 1f / 24;
        // Entries 0–19 match SteelMesh. From entry 20 on, each of the 13 band boundaries (V 20/24
        // down to 0) has a triple (t0, t2, t1). The entry for boundary r and column c (0 = t0, 1 =
        // t2, 2 = t1) is therefore 20 + 3r + c.
        Vector2[] uvPartial =
        {
            new Vector2(0 * yTexTo, 24 * yTexTo),    //P0 - 0
            new Vector2(4 * yTexTo, 24 * yTexTo),    //P1 - 1
            new Vector2(8 * yTexTo, 24 * yTexTo),    //P2 - 2
            new Vector2(0 * yTexTo, 23 * yTexTo),    //P3 - 3
            new Vector2(1 * yTexTo, 23 * yTexTo),    //P4 - 4
            new Vector2(3 * yTexTo, 23 * yTexTo),    //P5 - 5
            new Vector2(4 * yTexTo, 23 * yTexTo),    //P6 - 6
            new Vector2(5 * yTexTo, 23 * yTexTo),    //P7 - 7
            new Vector2(7 * yTexTo, 23 * yTexTo),    //P8 - 8
            new Vector2(8 * yTexTo, 23 * yTexTo),    //P9 - 9
            new Vector2(0 * yTexTo, 21 * yTexTo),    //P10 - 10
            new Vector2(1 * yTexTo, 21 * yTexTo),    //P11 - 11
            new Vector2(3 * yTexTo, 21 * yTexTo),    //P12 - 12
            new Vector2(4 * yTexTo, 21 * yTexTo),    //P13 - 13
            new Vector2(5 * yTexTo, 21 * yTexTo),    //P14 - 14
            new Vector2(7 * yTexTo, 21 * yTexTo),    //P15 - 15
            new Vector2(8 * yTexTo, 21 * yTexTo),    //P16 - 16
            new Vector2(0 * yTexTo, 20 * yTexTo),    //P17 - 17
            new Vector2(4 * yTexTo, 20 * yTexTo),    //P18 - 18
            new Vector2(8 * yTexTo, 20 * yTexTo),    //P19 - 19
            new Vector2(t0, 20 * yTexTo),            //P20 Tex - 20
            new Vector2(t2, 20 * yTexTo),            //P21 Tex - 21
            new Vector2(t1, 20 * yTexTo),            //P22 Tex - 22
            new Vector2(t0, 16 * yTexTo),            //P23 Tex - 23
            new Vector2(t2, 16 * yTexTo),            //P24 Tex - 24
            new Vector2(t1, 16 * yTexTo),            //P25 Tex - 25
            new Vector2(t0, 15 * yTexTo),            //P26 Tex - 26
            new Vector2(t2, 15 * yTexTo),            //P27 Tex - 27
            new Vector2(t1, 15 * yTexTo),            //P28 Tex - 28
            new Vector2(t0, 14 * yTexTo),            //P29 Tex - 29
            new Vector2(t2, 14 * yTexTo),            //P30 Tex - 30
            new Vector2(t1, 14 * yTexTo),            //P31 Tex - 31
            new Vector2(t0, 12 * yTexTo),            //P32 Tex - 32
            new Vector2(t2, 12 * yTexTo),            //P33 Tex - 33
            new Vector2(t1, 12 * yTexTo),            //P34 Tex - 34
            new Vector2(t0, 11 * yTexTo),            //P35 Tex - 35
            new Vector2(t2, 11 * yTexTo),            //P36 Tex - 36
            new Vector2(t1, 11 * yTexTo),            //P37 Tex - 37
            new Vector2(t0, 10 * yTexTo),            //P38 Tex - 38
            new Vector2(t2, 10 * yTexTo),            //P39 Tex - 39
            new Vector2(t1, 10 * yTexTo),            //P40 Tex - 40
            new Vector2(t0, 6 * yTexTo),             //P41 Tex - 41
            new Vector2(t2, 6 * yTexTo),             //P42 Tex - 42
            new Vector2(t1, 6 * yTexTo),             //P43 Tex - 43
            new Vector2(t0, 5 * yTexTo),             //P44 Tex - 44
            new Vector2(t2, 5 * yTexTo),             //P45 Tex - 45
            new Vector2(t1, 5 * yTexTo),             //P46 Tex - 46
            new Vector2(t0, 4 * yTexTo),             //P47 Tex - 47
            new Vector2(t2, 4 * yTexTo),             //P48 Tex - 48
            new Vector2(t1, 4 * yTexTo),             //P49 Tex - 49
            new Vector2(t0, 2 * yTexTo),             //P50 Tex - 50
            new Vector2(t2, 2 * yTexTo),             //P51 Tex - 51
            new Vector2(t1, 2 * yTexTo),             //P52 Tex - 52
            new Vector2(t0, 1 * yTexTo),             //P53 Tex - 53
            new Vector2(t2, 1 * yTexTo),             //P54 Tex - 54
            new Vector2(t1, 1 * yTexTo),             //P55 Tex - 55
            new Vector2(t0, 0 * yTexTo),             //P56 Tex - 56
            new Vector2(t2, 0 * yTexTo),             //P57 Tex - 57
            new Vector2(t1, 0 * yTexTo),             //P58 Tex - 58
        };
        // For outline edge k, the six UV pairs are (20+3k, 23+3k), which is rows k and k+1 at t0,
        // for the bottom pair. Then (21+3k, 24+3k) appears four times, at t2, for the bend
        // corners. Last comes (22+3k, 25+3k), at t1, for the top pair. Both rows of the middle
        // quad sit on the t2 column, so however far that strip stretches, it shows only the
        // texture's single column at t2.
        Vector2[] uv = {
            //Bottom Face
            uvPartial[0], uvPartial[1], uvPartial[6], uvPartial[5], uvPartial[12], uvPartial[13],
            uvPartial[18], uvPartial[17], uvPartial[10], uvPartial[11], uvPartial[4], uvPartial[3],
            //Top Face
            uvPartial[0], uvPartial[1], uvPartial[6], uvPartial[5], uvPartial[12], uvPartial[13],
            uvPartial[18], uvPartial[17], uvPartial[10], uvPartial[11], uvPartial[4], uvPartial[3],
            //External Background Face
            uvPartial[20], uvPartial[23],
            uvPartial[21], uvPartial[24],
            uvPartial[21], uvPartial[24],
            uvPartial[21], uvPartial[24],
            uvPartial[21], uvPartial[24],
            uvPartial[22], uvPartial[25],
            uvPartial[23], uvPartial[26],
            uvPartial[24], uvPartial[27],
            uvPartial[24], uvPartial[27],
            uvPartial[24], uvPartial[27],
            uvPartial[24], uvPartial[27],
            uvPartial[25], uvPartial[28],
            uvPartial[26], uvPartial[29],
            uvPartial[27], uvPartial[30],
            uvPartial[27], uvPartial[30],
            uvPartial[27], uvPartial[30],
            uvPartial[27], uvPartial[30],
            uvPartial[28], uvPartial[31],
            uvPartial[29], uvPartial[32],
            uvPartial[30], uvPartial[33],
            uvPartial[30], uvPartial[33],
            uvPartial[30], uvPartial[33],
            uvPartial[30], uvPartial[33],
            uvPartial[31], uvPartial[34],
            uvPartial[32], uvPartial[35],
            uvPartial[33], uvPartial[36],
            uvPartial[33], uvPartial[36],
            uvPartial[33], uvPartial[36],
            uvPartial[33], uvPartial[36],
            uvPartial[34], uvPartial[37],
            uvPartial[35], uvPartial[38],
            uvPartial[36], uvPartial[39],
            uvPartial[36], uvPartial[39],
            uvPartial[36], uvPartial[39],
            uvPartial[36], uvPartial[39],
            uvPartial[37], uvPartial[40],
            uvPartial[38], uvPartial[41],
            uvPartial[39], uvPartial[42],
            uvPartial[39], uvPartial[42],
            uvPartial[39], uvPartial[42],
            uvPartial[39], uvPartial[42],
            uvPartial[40], uvPartial[43],
            uvPartial[41], uvPartial[44],
            uvPartial[42], uvPartial[45],
            uvPartial[42], uvPartial[45],
            uvPartial[42], uvPartial[45],
            uvPartial[42], uvPartial[45],
            uvPartial[43], uvPartial[46],
            uvPartial[44], uvPartial[47],
            uvPartial[45], uvPartial[48],
            uvPartial[45], uvPartial[48],
            uvPartial[45], uvPartial[48],
            uvPartial[45], uvPartial[48],
            uvPartial[46], uvPartial[49],
            uvPartial[47], uvPartial[50],
            uvPartial[48], uvPartial[51],
            uvPartial[48], uvPartial[51],
            uvPartial[48], uvPartial[51],
            uvPartial[48], uvPartial[51],
            uvPartial[49], uvPartial[52],
            uvPartial[50], uvPartial[53],
            uvPartial[51], uvPartial[54],
            uvPartial[51], uvPartial[54],
            uvPartial[51], uvPartial[54],
            uvPartial[51], uvPartial[54],
            uvPartial[52], uvPartial[55],
            uvPartial[53], uvPartial[56],
            uvPartial[54], uvPartial[57],
            uvPartial[54], uvPartial[57],
            uvPartial[54], uvPartial[57],
            uvPartial[54], uvPartial[57],
            uvPartial[55], uvPartial[58],
        };
        mesh.uv = uv;

        // Cap triangles reuse SteelMesh's pattern on vertices 0–23. The 36 side quads, three per
        // edge, use the same two-triangle pattern at bases 24, 28 … 164, ending at index 167. The
        // middle quad of each edge has zero area until the bones move apart.
        int[] triangles = {
            //Bottom Face
            0, 11, 10,
            0, 10, 3,
            0, 3, 1,
            1, 3, 2,
            10, 9, 3,
            3, 9, 4,
            4, 6, 5,
            9, 6, 4,
            9, 7, 6,
            8, 7, 9,
            //Top Face
            12, 23, 22,
            12, 22, 15,
            12, 15, 13,
            13, 15, 14,
            22, 21, 15,
            15, 21, 16,
            16, 18, 17,
            21, 18, 16,
            21, 19, 18,
            20, 19, 21,
            //External Background Face
            24, 25, 27,     27, 26, 24,
            28, 29, 31,     31, 30, 28,
            32, 33, 35,     35, 34, 32,
            36, 37, 39,     39, 38, 36,
            40, 41, 43,     43, 42, 40,
            44, 45, 47,     47, 46, 44,
            48, 49, 51,     51, 50, 48,
            52, 53, 55,     55, 54, 52,
            56, 57, 59,     59, 58, 56,
            60, 61, 63,     63, 62, 60,
            64, 65, 67,     67, 66, 64,
            68, 69, 71,     71, 70, 68,
            72, 73, 75,     75, 74, 72,
            76, 77, 79,     79, 78, 76,
            80, 81, 83,     83, 82, 80,
            84, 85, 87,     87, 86, 84,
            88, 89, 91,     91, 90, 88,
            92, 93, 95,     95, 94, 92,
            96, 97, 99,     99, 98, 96,
            100, 101, 103,  103, 102, 100,
            104, 105, 107,  107, 106, 104,
            108, 109, 111,  111, 110, 108,
            112, 113, 115,  115, 114, 112,
            116, 117, 119,  119, 118, 116,
            120, 121, 123,  123, 122, 120,
            124, 125, 127,  127, 126, 124,
            128, 129, 131,  131, 130, 128,
            132, 133, 135,  135, 134, 132,
            136, 137, 139,  139, 138, 136,
            140, 141, 143,  143, 142, 140,
            144, 145, 147,  147, 146, 144,
            148, 149, 151,  151, 150, 148,
            152, 153, 155,  155, 154, 152,
            156, 157, 159,  159, 158, 156,
            160, 161, 163,  163, 162, 160,
            164, 165, 167,  167, 166, 164,
        };
        mesh.triangles = triangles;
        // Two rigid weights, each giving full influence to one bone index with every other weight
        // left at zero. Each vertex therefore moves with exactly one bone and there is no
        // blending.
        BoneWeight[] boneWeights = {
            new BoneWeight() {boneIndex0 = 0, weight0 = 1},
            new BoneWeight() {boneIndex0 = 1, weight0 = 1}
        };
        // One weight per vertex, in vertex order, so this array must stay the same length as
        // vertices (168). The bottom cap follows bone 0 and the top cap bone 1. In each edge's
        // block of 12, the first six (the lower quad plus the middle quad's lower row) take bone
        // 0. The last six (the middle quad's upper row plus the upper quad) take bone 1.
        mesh.boneWeights = new[]
        {
            //Bottom Face
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            //Top Face
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            //External Background Face
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
            boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0], boneWeights[0],
            boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1], boneWeights[1],
        };
        return mesh;
    }

    /// <summary>
    /// Builds a square-section box beam of 24 vertices, four per face, using the same length
    /// convention and U scale as the steel meshes. Corners P0–P3 form the bottom square at y =
    /// −lengthBeam/2 and P4–P7 lie directly above them in the same order.
    /// </summary>
    public static Mesh WoodMesh(float startLengthBeam, float endLengthBeam, float widthBeam)
    {
        Mesh mesh = new Mesh();
        float lengthBeam = endLengthBeam - startLengthBeam;
        Vector3[] partialVertices =
        {
            new Vector3(-widthBeam/2, -lengthBeam/2, widthBeam/2),              //P0
            new Vector3(widthBeam/2, -lengthBeam/2, widthBeam/2),               //P1
            new Vector3(widthBeam/2, -lengthBeam/2, -widthBeam/2),              //P2
            new Vector3(-widthBeam/2, -lengthBeam/2, -widthBeam/2),             //P3
            new Vector3(-widthBeam/2, lengthBeam/2, widthBeam/2),               //P4
            new Vector3(widthBeam/2, lengthBeam/2, widthBeam/2),                //P5
            new Vector3(widthBeam/2, lengthBeam/2, -widthBeam/2),               //P6
            new Vector3(-widthBeam/2, lengthBeam/2, -widthBeam/2),              //P7
        };
        // The top is listed as P5, P4, P7, P6, so the shared triangle pattern winds it upward, as
        // with the steel caps. The side quads run around the box as +Z, −X, −Z, +X. In each,
        // listed corners 0 and 1 form one vertical edge and corners 2 and 3 the other.
        Vector3[] vertices = {
            //Bottom Face
            partialVertices[0], partialVertices[1], partialVertices[2], partialVertices[3],
            //Top Face
            partialVertices[5], partialVertices[4], partialVertices[7], partialVertices[6],
            //Background Face
            partialVertices[0], partialVertices[4], partialVertices[5], partialVertices[1],
            partialVertices[4], partialVertices[0], partialVertices[3], partialVertices[7],
            partialVertices[2], partialVertices[6], partialVertices[7], partialVertices[3],
            partialVertices[1], partialVertices[5], partialVertices[6], partialVertices[2],
        };
        mesh.vertices = vertices;
        // Order matches the faces in vertices: bottom, top, then the +Z, −X, −Z and +X sides.
        Vector3[] normals = {
            //Bottom Face
            -Vector3.up, -Vector3.up, -Vector3.up, -Vector3.up,
            //Top Face
            Vector3.up, Vector3.up, Vector3.up, Vector3.up,
            //Background Face
            Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
            -Vector3.right, -Vector3.right, -Vector3.right, -Vector3.right,
            -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward,
            Vector3.right, Vector3.right, Vector3.right, Vector3.right
        };
        mesh.normals = normals;

        // Each side face is one widthBeam wide and gets a 0.2-high V band, while one widthBeam of
        // length also spans 0.2 in U. A square patch of any side therefore covers equal U and V
        // ranges.
        float xTexTo = 0.2f / widthBeam;
        float t0 = startLengthBeam * xTexTo;
        float t1 = endLengthBeam * xTexTo;
        // Entries 0–5 are cap corners: the bottom uses the square U 0–0.2, V 0.8–1, and the top
        // uses the square beside it, U 0.2–0.4. Entries 6–15 are (t0, t1) pairs at V 0.8, 0.6,
        // 0.4, 0.2 and 0, the boundaries of the four side bands.
        Vector2[] uvPartial = {
            new Vector2(0f, 1f),      //P0 - 0
            new Vector2(0.2f, 1f),    //P1 - 1
            new Vector2(0.4f, 1f),    //P2 - 2
            new Vector2(0f, 0.8f),    //P3 - 3
            new Vector2(0.2f, 0.8f),  //P4 - 4
            new Vector2(0.4f, 0.8f),  //P5 - 5
            new Vector2(t0, 0.8f),    //P6 Tex - 6
            new Vector2(t1, 0.8f),    //P7 Tex - 7
            new Vector2(t0, 0.6f),    //P8 Tex - 8
            new Vector2(t1, 0.6f),    //P9 Tex - 9
            new Vector2(t0, 0.4f),    //P10 Tex - 10
            new Vector2(t1, 0.4f),    //P11 Tex - 11
            new Vector2(t0, 0.2f),    //P12 Tex - 12
            new Vector2(t1, 0.2f),    //P13 Tex - 13
            new Vector2(t0, 0f),      //P14 Tex - 14
            new Vector2(t1, 0f),      //P15 Tex - 15
        };
        // The sides wrap as one strip from V 0.8 down to 0, and each vertical edge shared by
        // consecutive faces gets the same V on both. For example, edge P0–P4 is 0.6 on both the +Z
        // and −X faces. The only seam is edge P1–P5, which sits at 0.8 on the +Z face and at 0 on
        // the +X face. Bottom-ring corners take U = t0 and top-ring corners t1.
        Vector2[] uv = {
            //Bottom Face
            uvPartial[3], uvPartial[4], uvPartial[1], uvPartial[0],
            //Top Face
            uvPartial[4], uvPartial[5], uvPartial[2], uvPartial[1],
            //Background Face
            uvPartial[8], uvPartial[9], uvPartial[7], uvPartial[6],
            uvPartial[9], uvPartial[8], uvPartial[10], uvPartial[11],
            uvPartial[12], uvPartial[13], uvPartial[11], uvPartial[10],
            uvPartial[14], uvPartial[15], uvPartial[13], uvPartial[12],
        };
        mesh.uv = uv;
        
        // Each quad at base b becomes (b, b+3, b+2) and (b+2, b+1, b). For the bottom square this
        // gives P0, P3, P2, whose edge cross product (P3 − P0)×(P2 − P0) points along −Y to match
        // its normal. The top, listed in mirrored order, comes out pointing +Y.
        int[] triangles = {
            0, 3, 2,    2, 1, 0,
            4, 7, 6,    6, 5, 4,
            8, 11, 10,  10, 9, 8,
            12, 15, 14, 14, 13, 12,
            16, 19, 18, 18, 17, 16,
            20, 23, 22, 22, 21, 20,
        };
        // Indices reach 23, the last of the 24 vertices. As in the other methods, this assignment
        // also refreshes the bounds.
        mesh.triangles = triangles;
        return mesh;
    }

}
