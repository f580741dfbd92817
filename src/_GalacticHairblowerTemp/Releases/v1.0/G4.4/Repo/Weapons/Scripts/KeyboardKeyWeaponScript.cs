/*
 * A fly-out key piece. SetText writes its label into the SpriteText, and SetToFlyOutKey does
 * nothing.
 */
using UnityEngine;

public class KeyboardKeyWeaponScript : MonoBehaviour
{
    public SpriteText spriteText;

    public void SetText( string iText )
    {
        spriteText.Text = iText;
    }

    public void SetToFlyOutKey()
    {
    }
}
