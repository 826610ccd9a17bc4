// Stand-in for Unity's Transform (hierarchy, local and world poses, Unity 3 RotateAround).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    internal Transform par;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }

    public Vector3 position
    {
        get => par == null ? lp : par.TransformPoint(lp);
        set => lp = par == null ? value : par.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => par == null ? lr : par.rotation * lr;
        set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    /// <summary>
    /// The parents' scales are multiplied axis by axis, with no regard to the rotations between
    /// them; Unity's lossyScale takes those rotations into account, so the two agree only for
    /// uniform scales or aligned axes. The parent setter relies on this value to keep the world
    /// scale.
    /// </summary>
    public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    // Unity 3: assigning a parent keeps the world pose.
    public Transform parent
    {
        get => par;
        set
        {
            if ((object)value == par) return;
            for (var t = value; t != null; t = t.par) if (t == this) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Detach();
            if (value != null) Attach(value);
            position = wp;
            rotation = wr;
            ls = value == null ? ws : Divide(ws, value.lossyScale);
        }
    }

    internal void Attach(Transform p) { par = p; p.children.Add(this); }
    internal void Detach() { par?.children.Remove(this); par = null; }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // A direct child by name, or a path "a/b"; inactive children are found too.
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (var part in path.Split('/'))
        {
            Transform next = null;
            foreach (var c in t.children) if (c.name == part) { next = c; break; }
            if (next == null) return null;
            t = next;
        }
        return t;
    }

    public Vector3 TransformPoint(Vector3 p)
    {
        for (var t = this; t != null; t = t.par) p = t.lr * Vector3.Scale(t.ls, p) + t.lp;
        return p;
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (par != null) p = par.InverseTransformPoint(p);
        return Divide(Quaternion.Inverse(lr) * (p - lp), ls);
    }

    public Vector3 TransformDirection(Vector3 d) => rotation * d;
    public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

    public void Translate(Vector3 translation) => position += TransformDirection(translation);
    public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

    // Unity 3 two-argument form: about the world axis through the object's own position.
    // Like Unity's native call, the angle is in RADIANS (the three-argument form takes degrees).
    public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }

    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }

    public Matrix4x4 localToWorldMatrix
    {
        get
        {
            var m = Matrix4x4.TRS(lp, lr, ls);
            return par == null ? m : par.localToWorldMatrix * m;
        }
    }

    public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

    static Vector3 Divide(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
}
