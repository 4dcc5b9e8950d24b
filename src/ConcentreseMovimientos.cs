using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Move counter shown as two digit images, starting from 40.
/// </summary>
public class ConcentreseMovimientos : MonoBehaviour {

	public Image d1;
	public Image d2;
	public Sprite[] digits;

	private float nummovimientos = 40;
	private bool endTempo;
	private bool _isDone;

	public bool IsDone
	{
		get
		{
			return _isDone;
		}
		set
		{
			_isDone = value;
		}
	}
	void Start () {
	
	}
	

	void Update () {
	
	}

	public void Init()
	{

		Reset();
	}
	//metodo que resta un movimiento y actualiza los digitos
	public void Restar() {

		this.nummovimientos = this.nummovimientos - 1;
		
		// Split into digits, e.g. 37 gives u = 7 and d = 3; field d2 shows the units and field
		// d1 the tens, so digits needs a sprite for each of 0 to 9.
		float  temp = nummovimientos / 10 ;
		int u = (int)(nummovimientos % 10.0f);
		int d = (int)(temp % 10.0f);

		this.d2.sprite = this.digits[u];
		this.d1.sprite = this.digits[d];

	}
	
	//metodo que retorna los numeros de los movimientos que hay
	public int ObtenerMovimientos()
	{
		// Truncated to int; Concentrese checks for exactly zero.
		return (int)nummovimientos;
	}
	//metodo que finaliza el codigo
	public void Finish()
	{
		// Only sets the flag; the digits stay visible.
		endTempo = true;
	}
	//metodo que reinicia los movimientos disponibles
	public void Reset() {
		this.nummovimientos = 40;
		ConvertTo();
		d1.enabled = true;
		d2.enabled = true;
		
		_isDone = false;
		endTempo = false;
	}
	
	private void ConvertTo() 
	{
		
		float  temp = nummovimientos / 10;
		int u = (int)(nummovimientos % 10.0f);
		int d = (int)(temp % 10.0f);
		
		this.d2.sprite = this.digits[u];
		this.d1.sprite = this.digits[d];

	}

	public void End() {

		endTempo = true;
		this.d1.enabled=false;
		this.d2.enabled=false;

	}
}
