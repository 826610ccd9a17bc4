using UnityEngine;

public class GroundGateScript : MonoBehaviour
{
}
