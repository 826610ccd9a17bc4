using UnityEngine;

// A laser tower of level 5: a defence turret that its prefab sets to fire single fast, strong shots from afar.
public class ToweLaserScript : BigTourelleScript
{
}
