using UnityEngine;

// A road sign of level 1: a building that a few shots bring down.
public class PannelScript : BuildingScript
{
}
