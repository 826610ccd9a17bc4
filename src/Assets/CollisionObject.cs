/*
 * Turns a trigger collider on and off by its depth in camera space and, while it is on, sends each
 * overlapping object's root a FrontOBJCollisionProcess message with the collider's centre height.
 * Instances split between even and odd frames to halve the checks. ColInfo is a plain record of
 * force, position, hit object and missile flag.
 */
using UnityEngine;

public struct ColInfo
{
    public int force;
    public Vector3 pos;
    public GameObject hit;
    public bool missile;
    
    /// <summary>
    /// Missile defaults to false with this constructor.
    /// </summary>
    public ColInfo(int f, Vector3 p, GameObject hitobj)
    {
        force = f;
        pos = p;
        hit = hitobj;
        missile = false;
    }
    public ColInfo(int f, Vector3 p, GameObject hitobj, bool mis)
    {
        force = f;
        pos = p;
        hit = hitobj;
        missile = mis;
    }
}

public class CollisionOnlyScript : MonoBehaviour
{
    private float YCOL;
    private Collider COL;
    private bool Active;
    private int Optim;

    public float ActivationDistance = 4000;

    /// <summary>
    /// Walks up to the top-most parent so the message reaches the root object; roots without a
    /// receiver are ignored.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        Transform t;

        t = other.transform;
        while (t.parent)
            t = t.parent;

        t.gameObject.SendMessage("FrontOBJCollisionProcess", YCOL, SendMessageOptions.DontRequireReceiver);
    }

    void Awake()
    {
        COL = gameObject.GetComponent<Collider>();
        if (COL != null)
            YCOL = COL.bounds.center.y;
        COL.enabled = Active = false;
        // Alternates 0 and 1 across instances, so each one checks every second frame and instances
        // created one after another take turns.
        Optim = GameController.MultiOptimCpt++ & 1;
    }
    void Update()
    {
        Vector3 vec;

        if ((GameController.VblCounter_Display & 1) == Optim)
            return;
        // Only camera-space depth is tested, so the sideways distance from the view axis does not
        // matter.
        vec = GameController.TheCamera.GetComponent<Camera>().transform.worldToLocalMatrix.MultiplyPoint(transform.position);
        if (Mathf.Abs(vec.z) > ActivationDistance)
        {
            if (Active)
            {
                Active = false;
                COL.enabled = false;
            }
        }
        else
        {
            if (Active == false)
            {
                Active = true;
                COL.enabled = true;
            }
        }
    }

}
