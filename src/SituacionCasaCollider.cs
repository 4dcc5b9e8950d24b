/*
 * Turns a house hotspot into a clickable problem. When the player enters while the shared
 * situation panel is done, it fills the panel with this spot's sprites in the bad state, shows it
 * and arms onClic. The first onClic after that shows the good sprite and plays a validation sound.
 * It also counts the item in the HUD counter chosen by the GameObject's name, lets the controller
 * continue and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaTia;

public class SituacionCasaCollider : MonoBehaviour {
    public SituacionCasaController situacionCasaController;
    public Sprite spriteFondo;
    public Sprite spriteGood;
    public Sprite spriteBad;
    public Sprite spriteClic;
    public Light bombillo;
    
    /// <summary>
    /// Set on entry and cleared by the first onClic, so extra clicks do nothing.
    /// </summary>
    private bool apply;

    private void OnTriggerEnter(Collider other) {
        if (Game.Paused) return;
        if (other.tag == "Player" && this.situacionCasaController.IsDone) {
            base.collider.enabled = false;
            // SpriteSwap is active only while the problem is unsolved; onClic switches it back to
            // None.
            this.situacionCasaController.button.transition = Selectable.Transition.SpriteSwap;
            this.situacionCasaController.fondo.sprite = this.spriteFondo;
            this.situacionCasaController.elemento.sprite = this.spriteBad;
            this.situacionCasaController.Show();
            this.apply = true;
        }
    }

    public void onClic() {
        if (!this.apply) return;
        this.apply = false;
        this.situacionCasaController.button.transition = Selectable.Transition.None;
        this.situacionCasaController.fondo.sprite = this.spriteFondo;
        this.situacionCasaController.elemento.sprite = this.spriteGood;
        Game.Sound2D(Game.SndValidate, 1, 1);
        // The name checks are independent, so a name containing two keywords updates both
        // counters. A Bombilla also switches off its light.
        if (this.name.Contains("Bombilla")) {
            this.bombillo.enabled = false;
            HUDBombillos.SetItem();
        }
        if (this.name.Contains("Grifo")) {
            HUDGrifos.SetItem();
        }
        if (this.name.Contains("Electricidad")) {
            HUDElectricidad.SetItem();
        }
        if (this.name.Contains("Reciclaje")) {
            HUDReciclaje.SetItem();
        }
        this.situacionCasaController.canContinue = true;
        this.enabled = false;
    }
}
