using UnityEngine;

// A flamethrower of level 5's tunnel: a defence turret that its prefab sets to spit short, quick volleys.
public class L5TunnelShooterScript : BigTourelleScript
{
}
