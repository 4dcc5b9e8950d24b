/*
 * Fades warning images in or out together through static flags, so Show and Hide switch every
 * instance at once. While shown, an image is enabled only if PresionaC reports fewer than 2 for
 * its tipo: Agua checks GetH2O and Comida checks GetFood.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningEvents : MonoBehaviour
{
	public PuntoAzulEvents.Tipo tipo;

	Image image;

	static bool _show;
	
	static bool _canShow = false;
			
	void Start()
	{
		// Every instance's Start resets the shared flags, so a Show called before an instance has
		// started is undone.
		_canShow = false;

		_show = false;

		image = GetComponent<Image>();
	}

	void Update()
	{
		if(_canShow)
		{
			Color c = new Color(image.color.r, image.color.g, image.color.b, 1f);

			image.color = Color.Lerp(image.color, c, 8f * Time.deltaTime);

			if(tipo == PuntoAzulEvents.Tipo.Agua)
			{
				if(PresionaC.GetH2O() < 2)
				{
					image.enabled = true;
				}
				else
				{
					image.enabled = false;
				}
			}
			else if(tipo == PuntoAzulEvents.Tipo.Comida)
			{
				if(PresionaC.GetFood() < 2)
				{
					image.enabled = true;
				}
				else
				{
					image.enabled = false;
				}
			}

		}
		else
		{
			// Hiding only fades alpha; the enabled state set while shown is left as it was.
			Color c = new Color(image.color.r, image.color.g, image.color.b, 0f);

			image.color = Color.Lerp(image.color, c, 5f * Time.deltaTime);
		}
	}
	
	public static void Show()
	{
		_canShow = true;

		_show = true;
	}

	public static void Hide()
	{
		_canShow = false;

		_show = false;
	}
}
