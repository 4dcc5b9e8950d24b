using UnityEngine;

/// <summary>
/// Holds sprite references set in the editor; it has no behaviour of its own.
/// </summary>
public class GenerarColores : MonoBehaviour {

	
	public Sprite background;
	public Sprite imageTuto;
	public Sprite imageColor;
	public Sprite button;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
