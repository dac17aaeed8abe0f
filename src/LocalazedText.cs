/*
 * Holds one string per language in a fixed-order array built by the constructor.
 */
using UnityEngine;

public class LocalazedText
{
    public string[] values;

    public LocalazedText(string russian, string ukrainian, string english, string german, string french, string italian, string spanish, string portuguese)
    {
        // Index order is 0 Russian, 2 English, through 7 Portuguese; lookups depend on it.
        values = new string[] { russian, ukrainian, english, german, french, italian, spanish, portuguese };
    }
}
