using UnityEngine;

public class Doors : MonoBehaviour 
{
	/// <summary>
	/// Each door slides 1.5 units, taking about 1/4 s at speed 4.
	/// </summary>
	private const float _offset = 1.5f;
	private const float _speed = 4f;

	public GameObject LeftDoor; 
	public GameObject RightDoor;

	public AudioClip Open;
	public AudioClip Close;

	private Vector3 _leftDoorDefaultPos;
	private Vector3 _rightDoorDefaultPos;

	private float _t;
	private float _direction;

	private AudioSource _audioSrc;
	
	void Start() 
	{
		_leftDoorDefaultPos = LeftDoor.transform.position;
		_rightDoorDefaultPos = RightDoor.transform.position;

		_t = 0.0f;

		_audioSrc = GetComponent<AudioSource>();
	}

	void Update() 
	{
		// _direction is +1 while opening, -1 while closing and 0 at rest; _t goes from 0 (closed)
		// to 1 (open).
		_t += _direction * Time.deltaTime * _speed;

		// Lerp clamps _t, so the frame that passes 1 or 0 draws the doors fully open or shut.
		if (_direction != 0.0f) 
		{	
			LeftDoor.transform.position = Vector3.Lerp(_leftDoorDefaultPos, _leftDoorDefaultPos + LeftDoor.transform.right * _offset, _t);
			// Both doors slide along the left door's right axis, in opposite directions.
			RightDoor.transform.position = Vector3.Lerp(_rightDoorDefaultPos, _rightDoorDefaultPos - LeftDoor.transform.right * _offset, _t); 
		}

		if (_t > 1.0f) 
		{
			_t = 1.0f;
			_direction = 0.0f;
		}
		else if (_t < 0.0f) 
		{
			_t = 0.0f;
			_direction = 0.0f;
		}
	}

	void OnTriggerEnter(Collider collider) 
	{
		_direction = 1f;
		_audioSrc.PlayOneShot(Open);
		GameObject.Find("ProgressBar").GetComponent<ProgressBar>().Set(0.5f);
	}

	void OnTriggerExit(Collider collider) 
	{
		_direction = -1f;
		_audioSrc.PlayOneShot(Close);
		GameObject.Find("ProgressBar").GetComponent<ProgressBar>().Set(0.8f);
	}
}
