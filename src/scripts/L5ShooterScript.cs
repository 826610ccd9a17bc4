using UnityEngine;

// A gun turret of level 5: a defence turret that its prefab sets (energy, range, volleys).
public class L5ShooterScript : BigTourelleScript
{
}
