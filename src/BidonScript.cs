using UnityEngine;

// A barrel of a ground zone: a building that one shot blows up.
public class BidonScript : BuildingScript
{
}
