using UnityEngine;

/// <summary>
/// Shows the AI's menu for this terminal, named by its object, while the player stands in its
/// trigger.
/// </summary>
public class Terminal : MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		GameObject.Find("AI").GetComponent<AI>().ActivateTerminal(name);
	}

	void OnTriggerExit(Collider collider)
	{
		GameObject.Find("AI").GetComponent<AI>().DeActivateTerminal(name);
	}
}
