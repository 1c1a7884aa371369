/*
 * Logs this object's world-space offset from originalTransform through a context menu, and removes
 * itself outside the editor.
 */
using UnityEngine;

public class OutPutRelativePosition : MonoBehaviour 
{
    public Transform originalTransform;

    [ContextMenu("Print")]
	public void Print()
    {
        Vector3 offset = transform.position - originalTransform.position;
        Debug.Log("offset is " + offset);
    }

    public void Awake()
    {
        if(!Application.isEditor)
            Destroy(this);
    }
}
