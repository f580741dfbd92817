using UnityEngine;

[RequireComponent(typeof(tk2dSprite))]
public class GHSpriteAnimationScript : MonoBehaviour {
	
	public int minframe;//minumum frame value for the sprite animation
	public int maxframe;// maximum frame value for the sprite animation
	
	public float AnimationRate = 1f;
	
	public bool isAnimating = true;
	
	public string spriteName = string.Empty;//the sprite animation should be named as spriteName + number
	
	public bool isLooping = true;//is the sprite animation looping
	public bool isEndOfAnimation = false;//is the sprite animation at the end of the animation

	private tk2dSprite mySprite;//tk2dSprite component
	
	public int currentFrame;
	private float timer;
	
	void Awake () {
		mySprite = this.GetComponent<tk2dSprite>(); 
		currentFrame = minframe;//initialize the current frame to the minimum frame
	}
	
	void Update () {
		
		if(isAnimating){//if the sprite is animating
			if(timer < AnimationRate){
				
				timer += Time.deltaTime;
				
			}else{//time elapsed, NEXT FRAME!
				timer = 0;
				if (currentFrame < maxframe + 1){//if the current frame is less than the maximum frame value
				int newSpriteID = mySprite.GetSpriteIdByName(spriteName +currentFrame);//get the next spriteID
				mySprite.spriteId = newSpriteID;// set the sprite texture to the next spriteID
				currentFrame++;//increment current frame
				}
				else if (isLooping){//if the sprite is looping
					currentFrame = minframe;//reset the current frame to min frame
					int newSpriteID = mySprite.GetSpriteIdByName(spriteName +currentFrame);//get the next spriteID
					mySprite.spriteId = newSpriteID;// set the sprite texture to the next spriteID
					currentFrame++;//in increment current frame
				}
				
			}
		}
	}
	
	public void SetFrame(int i){// a convenience function if you need to set the  sprite animation to a certain frame
		int newSpriteID = mySprite.GetSpriteIdByName(spriteName +i);//get the new spriteID
		mySprite.spriteId = newSpriteID;// set the sprite to the new spriteID/texture
	}
}
