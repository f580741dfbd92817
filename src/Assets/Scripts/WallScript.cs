using UnityEngine;

// Marks the four walls of the play scene ("Top Wall", "Bottom Wall", "Left Wall", "Right Wall");
// OfficeScript finds them by this component and places them for its office.
public class WallScript : MonoBehaviour {
}
