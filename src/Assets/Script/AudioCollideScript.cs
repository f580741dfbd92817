using UnityEngine;
using System.Collections;

public class AudioCollideScript : MonoBehaviour {
	public string[] collideObjectName;
	public AudioClip collideSound;
	public GameObject dragger;

	public int canCollideTimesUntilDragging=-1;//-1 infinite --int counter until its dragged
	public bool canCollideWithSameType=false;
	public bool draggingResetsCollideCount=true;
	public bool needToBeDraggedToMakeSound=false;

	public float volume=1;								// sound volume
	public float soundCoolDown=0.3f;						// loop gap so it wont spam
	public float minVelocity=2;							// tweak this to get better looping if its too low
	
	const float SLOW_UPDATE_FREQUENCY = 5;				// IENumerator update frequency
	private int currentRemainCollide;					// current Colide counter before being dragged
	private float currentCoolDownTimer=0;
	private float SLOW_DELTA;
	
	void Start () {
		currentRemainCollide=canCollideTimesUntilDragging;
		StartCoroutine(SlowUpdateIEnum(SLOW_UPDATE_FREQUENCY));
		SLOW_DELTA=0.2F;
	}
	//IENumerator Repeat Update
	IEnumerator SlowUpdateIEnum(float frequency)
	{
		while(gameObject.active)
		{
			SlowUpdate();
			yield return new WaitForSeconds (SLOW_DELTA);
		}
	}

	// Update every 1/5 sec instead of every frame
	private void SlowUpdate()
	{
		GameObject draggerLinked=dragger;
		if(draggerLinked==null){draggerLinked=gameObject;}
		if(draggingResetsCollideCount){
			GHDraggableObject draggerLinkComponnet=draggerLinked.GetComponent<GHDraggableObject>();
			if(draggerLinkComponnet!=null && draggerLinkComponnet.isBeingDragged){
				currentRemainCollide=canCollideTimesUntilDragging;
			}
		}

		//sound cooldown
		if(currentCoolDownTimer>0){
			currentCoolDownTimer-=SLOW_DELTA;
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if ( currentRemainCollide==0 || currentCoolDownTimer>0) {return;}//no more sound make
		bool makeSound=false;
		if(collideObjectName.Length>0){
			for(int i=0;i<collideObjectName.Length;i++){
				if(collision.gameObject.name.Equals(collideObjectName[i])){
					makeSound=true;
					break;
				}
			}
		}else{
			makeSound=true;
			if(!canCollideWithSameType && collision.gameObject.name==gameObject.name){
				makeSound=false;
			}
		}
		//more check
		if(collision.relativeVelocity.sqrMagnitude<minVelocity){makeSound=false;}
		if(needToBeDraggedToMakeSound){
			GameObject draggerLinked=dragger;
			if(draggerLinked==null){draggerLinked=gameObject;}
			GHDraggableObject draggerLinkComponnet=draggerLinked.GetComponent<GHDraggableObject>();
			if(draggerLinkComponnet!=null && !draggerLinkComponnet.isBeingDragged){makeSound=false;}
		}
		
		//correct collide, make sound
		if(makeSound){
			currentRemainCollide--;
			currentCoolDownTimer=soundCoolDown;
			GHUtility.PlaySound(collideSound,transform.position,volume);
		}
	}
	
}
