using UnityEngine;

/// <summary>
/// Shows a phrase on this object's GUIText a piece at a time: each '*' is a pause before the next
/// piece, '^' clears what is shown so far, and the text clears after the last pause.
/// </summary>
public class Subtitles : MonoBehaviour
{
	/// <summary>
	/// Seconds that each '*' holds the text before the next piece.
	/// </summary>
	public float PauseTime = 0.5f;

	private GUIText _text;

	/// <summary>
	/// What is still to be shown; null when nothing is.
	/// </summary>
	private string _rest;
	private float _wait;

	void Start()
	{
		_text = GetComponent<GUIText>();
		_text.text = string.Empty;
	}

	void Update()
	{
		if (_rest == null)
			return;

		_wait -= Time.deltaTime;
		if (_wait > 0f)
			return;

		if (_rest.Length == 0)
		{
			_text.text = string.Empty;
			_rest = null;
			return;
		}

		int pause = _rest.IndexOf('*');
		if (pause < 0)
			pause = _rest.Length;

		string piece = _rest.Substring(0, pause);
		int clear = piece.LastIndexOf('^');
		_text.text = clear < 0 ? _text.text + piece : piece.Substring(clear + 1);

		_rest = pause < _rest.Length ? _rest.Substring(pause + 1) : string.Empty;
		_wait += PauseTime;
	}

	/// <summary>
	/// Replaces whatever is being shown; the clip and the text start after delay seconds.
	/// </summary>
	public void Show(string text, AudioSource audioSource, float delay)
	{
		int hour = System.DateTime.Now.Hour;
		_rest = text.Replace("%part_of_the_day%", hour < 12 ? "morning" : hour < 18 ? "afternoon" : "evening");
		_text.text = string.Empty;
		_wait = delay;
		audioSource.PlayDelayed(delay);
	}
}
