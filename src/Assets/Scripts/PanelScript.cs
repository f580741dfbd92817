/*
 * Runs a yes/no dialog: InitPanel sets the message, an optional sprite and the callbacks, and
 * Start hooks both buttons to the handlers below. A tap on either button plays a click sound,
 * calls its callback with this panel, then destroys the panel's GameObject.
 */
using UnityEngine;

public class PanelScript : MonoBehaviour {
    public tk2dSprite image;

    public SpriteText message;

    public UIButton yesButton;

    public UIButton noButton;

    public YesButtonDelegate yesButtonDelegate;

    public NoButtonDelegate noButtonDelegate;

    private void Start() {
        yesButton.AddInputDelegate(YesButtonHandler);
        noButton.AddInputDelegate(NoButtonHandler);
    }

    public void InitPanel(string iAdsMessage, string iImageString, YesButtonDelegate iYesButtonDelegate, NoButtonDelegate noButtonDelegate) {
        message.Text = iAdsMessage;

        // Callbacks are added with +=, so calling InitPanel again keeps the earlier callbacks, and
        // all of them fire.
        yesButtonDelegate += iYesButtonDelegate;
        this.noButtonDelegate += noButtonDelegate;

        // A null or empty image name leaves the sprite unchanged.
        if (iImageString != null && iImageString != string.Empty) {
            image.spriteId = image.GetSpriteIdByName(iImageString);
        }
    }

    private void YesButtonHandler(ref POINTER_INFO ptr) {
        // Only taps act; other pointer events on the button are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            GHUtility.PlaySound(Sound.soundButtonClick1);

            if (yesButtonDelegate != null) {
                yesButtonDelegate(this);
            }

            Destroy(gameObject);
        }
    }

    private void NoButtonHandler(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            GHUtility.PlaySound(Sound.soundButtonClick1);

            if (noButtonDelegate != null) {
                noButtonDelegate(this);
            }

            Destroy(gameObject);
        }
    }

    public delegate void YesButtonDelegate(PanelScript iPanelScript);

    public delegate void NoButtonDelegate(PanelScript iPanelScript);
}
