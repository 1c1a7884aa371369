using UnityEngine;

public class ObjInfo : MonoBehaviour
{
    public object obj;
    public Define.ObjType objType;
    /// <summary>
    /// Returns the GameObject's existing ObjInfo, or adds and returns a new one when none is
    /// attached.
    /// </summary>
    public static ObjInfo Get(GameObject o)
    {
        ObjInfo info = o.GetComponent<ObjInfo>();
        if (info == null)
        {
            info = o.AddComponent<ObjInfo>();
        }
        return info;
    }
}
