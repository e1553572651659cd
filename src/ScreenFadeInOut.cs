using UnityEngine;

public enum FaderState
{
	FadingIn,
	Idle,
	FadingOut
}

/// <summary>
/// Fades the screen through this object's full-screen GUITexture: in from black when the scene
/// starts, and out to black before a scene is loaded.
/// </summary>
public class ScreenFadeInOut : MonoBehaviour
{
	/// <summary>
	/// Seconds a whole fade takes.
	/// </summary>
	public float FadeTime = 1f;

	public FaderState State;

	private GUITexture _texture;
	private string _sceneToLoad;

	void Start()
	{
		_texture = GetComponent<GUITexture>();
		_texture.color = Color.black;
		State = FaderState.FadingIn;
	}

	void Update()
	{
		if (State == FaderState.FadingIn)
		{
			Fade(-1f);
			if (_texture.color.a <= 0f)
				State = FaderState.Idle;
		}
		else if (State == FaderState.FadingOut)
		{
			FadeOut();
			if (_texture.color.a >= 1f)
				Application.LoadLevel(_sceneToLoad);
		}
	}

	/// <summary>
	/// Darkens the screen by one frame's step.
	/// </summary>
	public void FadeOut()
	{
		Fade(1f);
	}

	public void FadeToScene(string sceneName)
	{
		_sceneToLoad = sceneName;
		State = FaderState.FadingOut;
	}

	private void Fade(float direction)
	{
		_texture.color = Color.Lerp(Color.clear, Color.black, _texture.color.a + direction * Time.deltaTime / FadeTime);
	}
}
