/*
 * Drives three overlay objects assigned in the Inspector: each method first sets the object's z
 * position, then hands it to GameController.instance.ghTool to fade. The four-argument methods
 * call FadeObject with fade-in, stay and fade-out durations, and the two-argument ones call
 * FadeTo.
 */
using UnityEngine;

public class ForegroundController : MonoBehaviour 
{
	public GameObject brightLight;
	public GameObject blackCircle;
	public GameObject darkCover;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		
	}
	
	public	void	ShowBrightLight(float iOpacity,float iFadeInDur,float iStayDur,float iFadeOutDur)
	{
		Vector3 position = brightLight.transform.position;
		// Only z is changed, to -3, leaving x and y where they were placed; the other overlays use
		// -0.3, so brightLight sits at a different depth from them.
		position.z = -3;
		brightLight.transform.position = position;
		GameController.instance.ghTool.FadeObject(brightLight,iOpacity,iFadeInDur,iStayDur,iFadeOutDur);
	}
	
	public	void	ShowBlackCircle(float iOpacity,float iFadeInDur,float iStayDur,float iFadeOutDur)
	{
		Vector3 position = blackCircle.transform.position;
		position.z = -0.3f;
		blackCircle.transform.position = position;
		GameController.instance.ghTool.FadeObject(blackCircle,iOpacity,iFadeInDur,iStayDur,iFadeOutDur);
	}
	
	public	void	FadeBlackCircle(float iOpacity,float iFadeDur)
	{
		Vector3 position = blackCircle.transform.position;
		position.z = -0.3f;
		blackCircle.transform.position = position;
		GameController.instance.ghTool.FadeTo(blackCircle,iOpacity,iFadeDur);
	}
	
	/// <summary>
	/// The two overloads are chosen by argument count: two arguments call FadeTo with a single
	/// duration, and four call FadeObject.
	/// </summary>
	public	void	ShowDarkBackground(float iOpacity,float iDur)
	{
		Vector3 position = darkCover.transform.position;
		position.z = -0.3f;
		darkCover.transform.position = position;
		GameController.instance.ghTool.FadeTo(darkCover,iOpacity,iDur);		
	}
	
	public	void	ShowDarkBackground(float iOpacity,float iFadeInDur,float iStayDur,float iFadeOutDur)
	{
		Vector3 position = darkCover.transform.position;
		position.z = -0.3f;
		darkCover.transform.position = position;
		GameController.instance.ghTool.FadeObject(darkCover,iOpacity,iFadeInDur,iStayDur,iFadeOutDur);
	}
}
