/*
 * Keeps the camera at its starting offset from FollowObject, closing a tenth of the remaining gap
 * each frame.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public GameObject FollowObject;

    private Vector3 _offset;
	
	void Start()
	{
		_offset = this.transform.position - FollowObject.transform.position;
    }
	
	void Update()
	{
		Vector3 targetCamPos = FollowObject.transform.position + _offset;
		Vector3 deltaCamPos = targetCamPos - this.transform.position;

		this.transform.position += deltaCamPos * 0.1f;
    }
}
