using UnityEngine;

// A tree of level 2: a building that a few shots blow into its debris.
public class TreesScript : BuildingScript
{
}
