/*
 * Sends a transform to follow and a zoom-in flag under MSG_SNIPER_ZOOM on construction.
 */
using UnityEngine;

public class MessageSniperZoom : Message
{
	public Transform followTransform;
	public bool zoomIn;

	public MessageSniperZoom(Transform _followTransform, bool _zoomIn)
	{
		followTransform = _followTransform;
		zoomIn = _zoomIn;
		register("MSG_SNIPER_ZOOM");
	}
}
