/*
 * Plays hover and click sounds for a button. On click it locks this button and the listed
 * disabledButtons and unlocks enabledButtons.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventButtonUI : MonoBehaviour 
{
	Button button;

	public Button[] enabledButtons;

	public Button[] disabledButtons;

	void Start()
	{
		button = GetComponent<Button>();
	}

	//UI Handler

	public void Hover()
	{
		// A non-interactable button stays silent, so once clicked it ignores further clicks until
		// another button re-enables it.
		if(!button.interactable)
			return;

		EllaTia.Game.Sound2D("mouse_over", 1f, 1f);
	}

	public void OnClic()
	{
		if(!button.interactable)
			return;

		EllaTia.Game.Sound2D(EllaTia.Game.SndValidate, 1f, 1f);

		button.interactable = false;

		for(int i = 0; i < disabledButtons.Length; i ++)
		{
			disabledButtons[i].interactable = false;
		}

		for(int i = 0; i < enabledButtons.Length; i ++)
		{
			enabledButtons[i].interactable = true;
		}
	}

}
