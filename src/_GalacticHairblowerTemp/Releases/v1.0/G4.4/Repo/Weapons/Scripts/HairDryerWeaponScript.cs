/*
 * A hair-dryer bullet. When it hits a boss body part, it lowers the head sprite's green and blue
 * by 0.03 each while they are above 0.3, so repeated hits tint the head redder. It then runs the
 * gun bullet collision logic.
 */
using UnityEngine;

public class HairDryerWeaponScript : GunWeaponScript
{
    protected override void OnCollisionEnter(Collision collision)
    {
		if(collision.gameObject.tag == "BodyPart")
		{
            Color headColour = bossHead.GetComponent<tk2dBaseSprite>().color;
            if (headColour.g > 0.3f)
                headColour.g -= 0.03f;
            if (headColour.b > 0.3f)
                headColour.b -= 0.03f;

			GameController.instance.ghTool.setNewColor(bossHead.GetComponent<tk2dBaseSprite>(),headColour);
		}

        base.OnCollisionEnter(collision);
    }
}
