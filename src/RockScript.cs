using UnityEngine;

// A vehicle or road block of a level: a building that its prefab's energy lets the hero blow up.
public class RockScript : BuildingScript
{
}
