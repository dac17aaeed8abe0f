/*
 * An empty plain class with no members.
 */
using UnityEngine;

public class DemolitionIO
{
}
