/*
 * Requests a diamond spawn under MSG_CREATE_DIAMONDS, handled as _CreateDiamonds. Only the
 * three-argument constructor fills fields and registers; the shorter ones each build and send a
 * separate three-argument message, with position (0, 0, -0.54) and a null transform where those
 * are not given.
 */
using UnityEngine;

public class MessageCreateDiamonds : Message
{
	public float diamondAmount;
	public Vector3 position;
	public Transform fromTransform;
	public bool isDiamond;

	public MessageCreateDiamonds(float _diamondAmount, Transform _transform)
	{
		new MessageCreateDiamonds(_diamondAmount, new Vector3(0, 0, -0.54f), _transform);
	}
	
	public MessageCreateDiamonds(float _diamondAmount)
	{
		new MessageCreateDiamonds(_diamondAmount, new Vector3(0, 0, -0.54f), null);
	}
	
	public MessageCreateDiamonds(float _diamondAmount, Vector3 _position)
	{
		new MessageCreateDiamonds(_diamondAmount, _position, null);
	}
	
	
	public MessageCreateDiamonds(float _diamondAmount, Vector3 _position, Transform _transform)
	{
		diamondAmount = _diamondAmount;
		position = _position;
		fromTransform = _transform;
		register("MSG_CREATE_DIAMONDS");
	}
}
