using UnityEngine;

public class CBlockRotation : MonoBehaviour {

	Quaternion orgRotation;

	// Use this for initialization
	void Start () {
		Init();
	}

	void Init()
	{
		orgRotation = transform.rotation;
	}


	// Update is called once per frame
	void LateUpdate () {
		// Rotation is reset after all Update calls each frame, so a rotating parent never turns
		// this object.
		transform.rotation = orgRotation;
	}
}
