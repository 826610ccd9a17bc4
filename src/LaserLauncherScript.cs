using UnityEngine;

// A laser-guided rocket launcher of levels 4 and 5: a missile launcher that its prefab sets (energy, range, delay).
public class LaserLauncherScript : MissileLauncherScript
{
}
