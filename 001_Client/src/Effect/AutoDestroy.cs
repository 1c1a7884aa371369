/*
 * Destroys its own GameObject delaySeconds after Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 销毁自己.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
    /// <summary>
    /// Read once in Start; changes made later have no effect.
    /// </summary>
    public float delaySeconds=1.0f;

    //延时销毁自己.
    void Start()
    {
        StartCoroutine(destroySelf(delaySeconds));
    }

    //销毁自己函数
    IEnumerator destroySelf(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}
