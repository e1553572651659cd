using UnityEngine;

/// <summary>
/// The bar is this object's GUITexture, filled to the x of its scale (0 empty, 1 full), and its
/// GUIText is the label.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	private GUIText _label;

	/// <summary>
	/// Fill gained per second while Play runs; 0 while the bar holds still.
	/// </summary>
	private float _fillSpeed;

	void Start()
	{
		_label = GetComponent<GUIText>();
		Set(0f);
	}

	void Update()
	{
		if (_fillSpeed > 0f && transform.localScale.x < 1f)
			Fill(transform.localScale.x + _fillSpeed * Time.deltaTime);
	}

	public void Set(float fraction)
	{
		_fillSpeed = 0f;
		Fill(fraction);
	}

	/// <summary>
	/// Fills the bar from empty to full over that many seconds, then holds it full.
	/// </summary>
	public void Play(string label, float seconds)
	{
		_label.text = label;
		Fill(0f);
		_fillSpeed = 1f / seconds;
	}

	private void Fill(float fraction)
	{
		transform.localScale = new Vector3(Mathf.Clamp01(fraction), transform.localScale.y, transform.localScale.z);
	}
}
