/*
 * Forwards messages, the score and the current level to JavaScript functions on the hosting web
 * page through Application.ExternalCall.
 */
using UnityEngine;
using EllaTia;

public static class BrowserCommunication {
	 public static void EnviarMensaje(string mensaje) {
     	Application.ExternalCall("ShowMessage",mensaje);
	 }

	 public static void GoWelcome() {
	 	Application.ExternalCall("GoWelcome");
	 }

	 public static void SendScore() {
	 	Application.ExternalCall("SendScore",Game.Score);
	 }

	 public static void SendNivel() {
	 	// Maps the loaded scene to a level number from 0 to 5 by comparing its name with
	 	// Game.Nivel0 to Nivel5; any other scene sends nothing.
	 	if (Application.loadedLevelName == Game.Nivel0) {
	 		Application.ExternalCall("SendLevel",0);
		}else if (Application.loadedLevelName == Game.Nivel1) {
			Application.ExternalCall("SendLevel",1);
		}else if (Application.loadedLevelName == Game.Nivel2) {
			Application.ExternalCall("SendLevel",2);
		}else if (Application.loadedLevelName == Game.Nivel3) {
			Application.ExternalCall("SendLevel",3);
		}else if (Application.loadedLevelName == Game.Nivel4) {
			Application.ExternalCall("SendLevel",4);
		}else if (Application.loadedLevelName == Game.Nivel5) {
			Application.ExternalCall("SendLevel",5);
		}
	 }
}
