/*
 * Holds on-screen layout values and a display flag; Start and Update do nothing.
 */
using UnityEngine;

public class DebugDisplay : MonoBehaviour {
		
		public bool needToDisplay = true;
		
		float TOP_LEFT_X = 10f;
		float TOP_LEFT_Y = 5f;
		float GAP = 20;
		float LABEL_WIDTH = 120;


		void Start () {

		}
		
		void Update () {
			
		}
}
