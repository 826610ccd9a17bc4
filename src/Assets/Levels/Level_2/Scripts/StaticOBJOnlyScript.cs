using UnityEngine;

// A standing object only (levels 2, 4 and 5): a building with no energy, that the hero bumps into but cannot blow up.
public class StaticOBJOnlyScript : BuildingScript
{
}
