/*
 * A launcher that times how long it has been firing, counting from Start. After timeTillHot
 * seconds it spawns a single heat-effect child and fades it in. After colourChangeDelay it steps
 * the child ParticleAnimator's colour gradient toward particleMiddleColour, and after a further
 * secondColourChangeDealy toward particleEndColour. Each channel moves by a fixed colourChangeRate
 * per frame, so the speed of the change depends on frame rate. ChangeSprite switches the
 * tk2dSprite frame by name.
 */
using UnityEngine;

public class HairDryerLauncherScript : LauncherScript
{
    /// <summary>
    /// The step added to or taken from each colour channel every frame. At 0.002 it takes 500
    /// frames to move a channel from 0 to 1.
    /// </summary>
    public float colourChangeRate = 0.002f;
    public float colourChangeDelay;
    public float secondColourChangeDealy;
    public float timeTillHot = 1.0f;
    public float heatFadeInTime = 3.0f;
    public Color particleMiddleColour;
    public Color particleEndColour;
    public GameObject heatPrefab;
    /// <summary>
    /// Seconds since Start, accumulated every frame; it drives both the heat effect and the two
    /// colour stages.
    /// </summary>
    float timeFired;
    /// <summary>
    /// Set once the first stage reaches the middle colour on all three channels; the second stage
    /// runs only after that.
    /// </summary>
    bool hasMiddleColour;
    /// <summary>
    /// Makes sure the heat prefab is created only once.
    /// </summary>
    bool hotYet = false;

	protected override void Start()
    {
        base.Start();
        timeFired = 0.0f;
	}
	
	protected override void Update()
    {
        base.Update();
        // Colour change on blow dryer
        timeFired += Time.deltaTime;

        if (timeFired > timeTillHot && heatPrefab != null && hotYet == false )
        {
            hotYet = true;
            GameObject go = Instantiate(heatPrefab) as GameObject;
            // Parenting the effect to the launcher makes it follow the launcher. Its local
            // transform is then reset to sit just off the launcher's origin.
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero + new Vector3(0, 0, -0.1f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            GameController.instance.ghTool.FadeTo(go, 1.0f, heatFadeInTime);
        }

        if (timeFired > colourChangeDelay)
        {            
            // Entry 0 of the gradient is read as the current colour, and all five entries receive
            // the same RGB below.
            Color[] colourAnimList = GetComponentInChildren<ParticleAnimator>().colorAnimation;
            Color currColour = colourAnimList[0];
            Color newColour = currColour;

            // Mid colour editingz
            if (hasMiddleColour == false)
            {                
                if (currColour.r != particleMiddleColour.r)
                {
                    // The channel snaps to the target when it is within one step, so it lands
                    // exactly on the target and the equality test below can succeed. Example: rate
                    // 0.002, current 0.501, target 0.5 gives a gap of 0.001, which is within the
                    // step, so r becomes 0.5.
                    if (Mathf.Abs(currColour.r - particleMiddleColour.r) <= colourChangeRate)
                    {
                        newColour.r = particleMiddleColour.r;
                    }
                    else if (currColour.r <= particleMiddleColour.r)
                        newColour.r += colourChangeRate;
                    else
                        newColour.r -= colourChangeRate;
                }

                if (currColour.g != particleMiddleColour.g)
                {
                    if (Mathf.Abs(currColour.g - particleMiddleColour.g) <= colourChangeRate)
                    {
                        newColour.g = particleMiddleColour.g;
                    }
                    else if (currColour.g <= particleMiddleColour.g)
                        newColour.g += colourChangeRate;
                    else
                        newColour.g -= colourChangeRate;
                }

                if (currColour.b != particleMiddleColour.b)
                {
                    if (Mathf.Abs(currColour.b - particleMiddleColour.b) <= colourChangeRate)
                    {
                        newColour.b = particleMiddleColour.b;
                    }
                    else if (currColour.b <= particleMiddleColour.b)
                        newColour.b += colourChangeRate;
                    else
                        newColour.b -= colourChangeRate;
                }

                // Exact float equality works here because each channel was snapped to its target
                // above.
                if (newColour.r == particleMiddleColour.r &&
                    newColour.g == particleMiddleColour.g &&
                    newColour.b == particleMiddleColour.b)
                {
                    hasMiddleColour = true;
                }
            }
            else if (timeFired > (colourChangeDelay + secondColourChangeDealy))
            {
                // Unlike the middle stage, this stage steps without snapping and never sets a
                // completion flag, so it keeps running every frame after its delay.
                if (currColour.r != particleEndColour.r)
                {
                    if (currColour.r <= particleEndColour.r)
                        newColour.r += colourChangeRate;
                    else
                        newColour.r -= colourChangeRate;
                }

                if (currColour.g != particleEndColour.g)
                {
                    if (currColour.g <= particleEndColour.g)
                        newColour.g += colourChangeRate;
                    else
                        newColour.g -= colourChangeRate;
                }

                if (currColour.b != particleEndColour.b)
                {
                    if (currColour.b <= particleEndColour.b)
                        newColour.b += colourChangeRate;
                    else
                        newColour.b -= colourChangeRate;
                }
            }

            // Each gradient entry keeps its own alpha; only the RGB is replaced.
            for (int i = 0; i < 5; ++i)
            {
                newColour.a = colourAnimList[i].a;

                colourAnimList[i] = newColour;
            }

            GetComponentInChildren<ParticleAnimator>().colorAnimation = colourAnimList;
        }
    }

    public void ChangeSprite(string iSpriteName)
    {
        tk2dSprite spriteComp = GetComponent<tk2dSprite>();
        if (spriteComp != null)
        {
            int index = spriteComp.GetSpriteIdByName(iSpriteName);
            // An id of 0 from GetSpriteIdByName is treated as not found, so a missing name leaves
            // the sprite unchanged. The sprite with id 0 cannot be chosen through this method.
            if ( index != 0 )
                spriteComp.spriteId = index;
        }
    }
}
