/*
 * Runs a 60-second countdown on screen, drawn with two digit sprites beside an exit button. Init
 * resets the display and starts ICountDown. It ticks once a second with a sound until tempo
 * reaches 0 or endTempo is set, and it sets IsDone at zero. OnClic on the exit button stops the
 * count and hides the digits and button. It then flags the CajeroGame on this object to exit and
 * hides CajeroRespuestas.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;

using EllaTia;

public class CountDown : MonoBehaviour
{
    public Image d1, d2, salir; 
    /// <summary>
    /// Indexed by single decimal digits, so it needs ten sprites, from 0 at index 0 to 9 at index
    /// 9.
    /// </summary>
    public Sprite[] digits;
    
    bool endTempo = false;

    private bool _isDone = false;
    public bool IsDone{
        get{ return _isDone; }
        set{ _isDone = value; }
    }
    
    float tempo = 60;
    static int MAX_TEMPO = 10;
    IEnumerator countDown;

    // Use this for initialization
    void Start ()
    {
        
    }
    
    public void Init()
    {
        Reset();
        StartCoroutine(countDown = ICountDown());
    }

    public void Finish()
    {
        endTempo = true;
    }
    
    public void Reset()
    {
        tempo = 60f;
        ConvertTo();
        
        d1.enabled = true;
        d2.enabled = true;
        salir.enabled = true;
        salir.GetComponent<Button>().enabled = true;
        
        _isDone = false;
        endTempo = false;
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    void ConvertTo()
    {
        // Splits tempo into tens and units: for 37, u is 7 and dd1 is 3.7, giving d 3; for 60, u
        // is 0 and d is 6.
        float dd1 = tempo / 10;
        int  u  = (int)(tempo % 10);
        int  d  = (int)(dd1 % 10);
        
        d2.sprite = digits[u];
        d1.sprite = digits[d];
    }
    
    IEnumerator ICountDown()
    {
        while(tempo > 0 && endTempo == false)
        {
            yield return new WaitForSeconds(1.0f);
            Game.Sound2D(Game.SndSegundos, 1f, 1f);

            tempo -= 1;
            
            float dd1 = tempo / 10;
            int  u  = (int)(tempo % 10);
            int  d  = (int)(dd1 % 10);
            
            d2.sprite = digits[u];
            d1.sprite = digits[d];
        }
        
        // When the loop ends through endTempo, tempo is still above 0 and IsDone stays false.
        if(tempo == 0)
        {
            _isDone = true;

            yield return new WaitForSeconds(1.0f);
            Game.Sound2D(Game.SndValidate, 1f, 0.5f);
        }
    }

    public void OnClic()
    {
        Game.Sound2D(Game.SndValidate, 1f, 1f);
        Finish();
        End();
        
        StartCoroutine(IExit());
    }

    public void Hover()
    {
        Game.Sound2D(Game.SndMouseOver, 1f, 1f);
    }
    
    public void End()
    {
        // Stops the running countdown, so a Reset and Init that follow start the only one.
        if(countDown != null) StopCoroutine( countDown ); 
        
        endTempo = true;
        d1.enabled = false;
        d2.enabled = false;
        salir.enabled = false;
        salir.GetComponent<Button>().enabled = false;
    }


    IEnumerator IExit()
    {
        CajeroGame cajeroJuego = GetComponent<CajeroGame>();
        cajeroJuego.exit = true;

        // Waits while CajeroGame.IsDone is true before hiding the answers.
        while( CajeroGame.IsDone )
        {
            yield return null;
        }

        GetComponent<CajeroRespuestas>().Hide(1);
        
        yield return new WaitForSeconds(1.0f);
    }
}
