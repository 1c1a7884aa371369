/*
 * Removes its GameObject immediately in Awake, before Start or Update can run.
 */
using UnityEngine;

public class DestroyTemp : MonoBehaviour {

	void Awake () {
        DestroyImmediate(gameObject);
	}
	
	void Start () {
		
	}

    void Update()
    {
    }
}
