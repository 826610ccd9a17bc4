using UnityEngine;

// An antenna of levels 2 and 5: a building that a few shots bring down in its debris.
public class AntennaScript : BuildingScript
{
}
