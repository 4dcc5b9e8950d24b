/*
 * Locks every button in disabledButtons, unlocks every one in enabledButtons, then shows or hides
 * confirmacion and its children according to visible.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

public class BtnContinuar : MonoBehaviour
{
	public GameObject confirmacion;
	public Button[] enabledButtons;
	public Button[] disabledButtons;
	
	public void OnClic (bool visible)
	{
		for (int i=0; i<disabledButtons.Length; i++) {
			disabledButtons [i].interactable = false;
		}
		
		for (int i=0; i<enabledButtons.Length; i++) {
			enabledButtons [i].interactable = true;
		}
		
		confirmacion.SetActiveRecursively (visible);
	}
}
