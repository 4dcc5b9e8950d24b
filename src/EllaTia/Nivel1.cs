/*
 * Static counters for food, water and a matinee flag and number, shared by any script using this
 * class. Reset sets every one to false or zero.
 */
using UnityEngine;

namespace EllaTia
{
	public static class Nivel1
	{
		private static int _food;
		private static bool _isMatinee;
		private static int _matinee;
		/// <summary>
		/// Static values survive scene loads, and nothing here clears them except Reset.
		/// </summary>
		private static int _h2o = 0;
	
		public static int H2O {
			get {
				return _h2o;
			}
			set {
				_h2o = value;
			}
		}
	
		// FOOD
		public static int Food {
			get {
				return _food;
			}
			set {
				_food = value;
			}
		}
	
		// Vuelta en lacha
		public static bool IsMatinee {
			get {
				return _isMatinee;
			}
			set {
				_isMatinee = value;
			}
		}
	
		public static int Matinee {
			get {
				return _matinee;
			}
			set {
				_matinee = value;
			}
		}
	
		public static void Reset ()
		{
			IsMatinee = false;
			Matinee = 0;
			Food = 0;
			H2O = 0;
		}
	}
}
