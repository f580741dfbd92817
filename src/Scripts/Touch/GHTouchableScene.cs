/*
 * Turns Unity touches, and the left mouse button when enabled, into began, moved, stationary and
 * ended callbacks that subclasses override. Each Update runs touchesUpdate first, then counts down
 * the shared sampling timer and every slot's hold timer. Slots 0 to maxFingers-1 follow touch
 * order in Input, and slot maxFingers is kept for the mouse. A touch becomes holding once its hold
 * timer has run out while its sampled speed stays at or under HOLD_DISTANCE.
 */
using UnityEngine;

public abstract class GHTouchableScene : MonoBehaviour { //interface for scenes that need touch
	
	public bool IsSceneTouchable = true;
	public int maxFingers = 3;
	
	public bool ENABLE_MOUSE = false;
	
	/// <summary>
	/// Counts down in seconds. Holding can start only after it drops below zero, so it sets the
	/// delay before a still touch reports stationary.
	/// </summary>
	private float [] holdTimer;
	protected bool [] isHolding;
	protected Vector3 [] touchBeganPositions;
	protected Vector3 [] previousTouchPositions; 
	
	
	/// <summary>
	/// Compared with distance divided by PREVIOUS_POSITION_DELTA, so it is a speed in pixels per
	/// second, not a distance.
	/// </summary>
	public float HOLD_DISTANCE = 20;
	
	public float HOLD_TIME_FIRST = 1;
	public float HOLD_TIME = 0.5f;
	
	private float prevPositionTimer;
	private float PREVIOUS_POSITION_DELTA = 0.2f;
	
	protected virtual void Start() {
		// The extra entry at index maxFingers is the mouse slot. Changing maxFingers after Start
		// does not resize these arrays.
		touchBeganPositions = new Vector3[maxFingers+1];
		previousTouchPositions = new Vector3[maxFingers+1];
		holdTimer = new float[maxFingers+1];
		isHolding = new bool[maxFingers+1];
		
		for(int nT = 0; nT<maxFingers+1; nT++) {
			holdTimer[nT] = 0;
			isHolding[nT] = false;
		}
		
		// In the editor the mouse starts on, but any frame with a touch switches it off again in
		// touchesUpdate.
		if(Application.isEditor) {
			ENABLE_MOUSE = true;
		}
	} //end Start
	
	protected virtual void Update() {
		touchesUpdate();
		
		if(prevPositionTimer >= 0) {
			prevPositionTimer -= Time.deltaTime;
		}
		
		for(int nT = 0; nT < maxFingers+1; nT++) {
			if(holdTimer[nT] >= 0) {
				holdTimer[nT] -= Time.deltaTime;
			}
		}
	} //end Update
	
	protected virtual void FixedUpdate() {
		
	} //end FixedUpdate
	
	protected virtual void touchBegan(int touchIndex, Vector3 touchPosition) {
	
	} //end touchBegan
	
	protected virtual void touchMoved(int touchIndex, Vector3 touchPosition) {
		
	} //end touchMoved
	
	protected virtual void touchEnded(int touchIndex, Vector3 touchPosition) {
		
	} //end touchEnded
	
	protected virtual void touchStationary(int touchIndex, Vector3 touchPosition) {
	
	} //end touchStationary
	
	
	//custom edited to mimic iphone ==================            =========================== 
	private void touchesUpdate() {
		bool updatePreviousPositions = false;

		// prevPositionTimer starts at 0, so the first frame samples. After that, positions are
		// sampled every 0.2 seconds, not every frame.
		if(prevPositionTimer <= 0) {
			updatePreviousPositions = true;
			prevPositionTimer = PREVIOUS_POSITION_DELTA;
		}
		
		int touchCount = Input.touchCount;
		// Touches beyond maxFingers are ignored, so they never index past the finger slots.
		if(touchCount > maxFingers) {
			touchCount = maxFingers;
		}
		
		for(int tI = 0; tI < touchCount; tI++) {
			ENABLE_MOUSE = false; //notouch always emit error
			
			Touch tTouch = Input.GetTouch(tI);
			int touchIndex = tI;
			Vector3 touchPosition = tTouch.position;
			if(tTouch.phase == TouchPhase.Began) {
				
				touchBeganPositions[touchIndex] = touchPosition; //store for compass
				touchBegan(touchIndex, touchPosition);
				
				previousTouchPositions[touchIndex] = touchPosition;
				
				holdTimer[touchIndex] = HOLD_TIME_FIRST;
				isHolding[touchIndex] = false;
				
			} //end if TouchPhaseBegan
			else if(tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary) {
	
				
				if(updatePreviousPositions == true) {
					
					float distance = Vector3.Distance(previousTouchPositions[touchIndex], touchPosition);
					
						if(isHolding[touchIndex] == true) {
							// For example, a 5-pixel move over one 0.2-second sample gives 25,
							// which is above 20. Holding ends, and HOLD_TIME must pass before
							// holding can start again.
							if(distance/PREVIOUS_POSITION_DELTA > HOLD_DISTANCE) {
								isHolding[touchIndex] = false;
								holdTimer[touchIndex] = HOLD_TIME;
							}
						}
						else {
							if(distance/PREVIOUS_POSITION_DELTA <= HOLD_DISTANCE) {
								// After Began, HOLD_TIME_FIRST (1 second) must elapse before a
								// slow touch counts as holding.
								if(holdTimer[touchIndex] < 0) {
									isHolding[touchIndex] = true;
								}
							}
						}
					
					previousTouchPositions[touchIndex] = touchPosition;
				}
				
				if(isHolding[touchIndex] == true) {
					touchStationary(touchIndex, touchPosition);
				}
				else {
					touchMoved(touchIndex, touchPosition);
				}
			}
			else if(tTouch.phase == TouchPhase.Ended || tTouch.phase == TouchPhase.Canceled) {
				
				touchEnded(touchIndex, touchPosition);
				
				// Later slots shift down one place to stay aligned with Input's reindexed touches.
				// The last finger slot keeps its values until the next Began overwrites them, and
				// the mouse slot is never touched.
				for(int nT = touchIndex; nT < maxFingers-1; nT++) { //later fingers move down the list
					touchBeganPositions[nT] = touchBeganPositions[nT+1];
					previousTouchPositions[nT] = previousTouchPositions[nT+1];
					holdTimer[nT] = holdTimer[nT+1];
					isHolding[nT] = isHolding[nT+1];
				}
			}
		} //end for
			
		if(ENABLE_MOUSE == true) {
			
			// The mouse uses the slot after all finger slots, so its index never collides with a
			// touch.
			int touchIndex = maxFingers;
			Vector3 touchPosition = Input.mousePosition;
			
			if(Input.GetMouseButtonDown(0) == true) {
				
				touchBeganPositions[touchIndex] = touchPosition; //store for compass
				touchBegan(touchIndex, touchPosition);
				
				previousTouchPositions[touchIndex] = touchPosition;
								
				holdTimer[touchIndex] = HOLD_TIME_FIRST;
				isHolding[touchIndex] = false;
			}
			else if(Input.GetMouseButton(0) == true) {
				
				if(updatePreviousPositions == true) {
					
					float distance = Vector3.Distance(previousTouchPositions[touchIndex], touchPosition);
					
						if(isHolding[touchIndex] == true) {
							if(distance/PREVIOUS_POSITION_DELTA > HOLD_DISTANCE) {
								isHolding[touchIndex] = false;
								holdTimer[touchIndex] = HOLD_TIME;
							}
						}
						else {
							if(distance/PREVIOUS_POSITION_DELTA <= HOLD_DISTANCE) {
								if(holdTimer[touchIndex] < 0) {
									isHolding[touchIndex] = true;
								}
							}
						}
					
					previousTouchPositions[touchIndex] = touchPosition;
				}
				
				if(isHolding[touchIndex] == true) {
					touchStationary(touchIndex, touchPosition);
				}
				else {
					touchMoved(touchIndex, touchPosition);
				}
			}
			else if(Input.GetMouseButtonUp(0) == true) {
				// Releasing the mouse does not shift any slots, because the mouse slot is fixed.
				touchEnded(touchIndex, touchPosition);
			}
		} //end if ENABLE_MOUSE
		
	} //end touchesUpdate
	
	
} //end GHTouchableScene
