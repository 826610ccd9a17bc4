using UnityEngine;

// A manhole of level 1: a building lying in the street.
public class ManHoleScript : BuildingScript
{
}
