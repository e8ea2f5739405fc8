/*
 * A crank that winds up when triggered and then unwinds: triggerSwitch sets currGrowth to
 * growthRate, Update adds currGrowth to amountCranked each frame while decayRate pulls currGrowth
 * down until it turns negative, and amountCranked is held at zero. The sprite width swings between
 * 2 and 14 to animate spinning, and a counter paces the winding sounds.
 */
using UnityEngine;

public class levelSwitch : MonoBehaviour
{
    SpriteRenderer spriteRenderer;

    bool spinningInward = true;
    public float growthRate;
    public float decayRate;
    public float maxCrank;
    public float currGrowth;

    [HideInInspector]
    public float amountCranked;
    float soundCounter;

    // Start is called before the first frame update
    public void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    public void Update()
    {
        // At or past maxCrank, growth above decayRate/10 is cut to zero with a jam sound; after
        // that reset the condition no longer holds.
        if (amountCranked >= maxCrank && currGrowth > decayRate/10)
        {
            currGrowth = 0;
            gameObject.PlayAudio("crank_jam", transform);
        }

        // Scaled by 200 per second, e.g. currGrowth 0.5 at 60 fps adds about 1.67 per frame.
        amountCranked += currGrowth * Time.deltaTime * 200;

        if(amountCranked > 0)
        {
            // Growth falls by decayRate/5 per second, so after a trigger it turns negative and the
            // crank unwinds.
            currGrowth -= decayRate / 10 * Time.deltaTime * 2;

            if (spinningInward)
            {
                // Width changes by |currGrowth|/1.4*120 per second, shrinking until below 2, then
                // growing until above 14.
                spriteRenderer.size = new Vector2(spriteRenderer.size.x - (Mathf.Abs(currGrowth) / 1.4f) * Time.deltaTime * 120, spriteRenderer.size.y);

                if (spriteRenderer.size.x < 2)
                {
                    spinningInward = false;
                }
            }
            else
            {
                spriteRenderer.size = new Vector2(spriteRenderer.size.x + (Mathf.Abs(currGrowth) / 1.4f) * Time.deltaTime * 120, spriteRenderer.size.y);

                if (spriteRenderer.size.x > 14)
                {
                    spinningInward = true;
                }
            }
        }
        else
        {
            // Once unwound, the crank is clamped at zero and the sprite widens by 0.2 per frame
            // back toward 14.
            if(spriteRenderer.size.x < 14)
            {
                spriteRenderer.size += new Vector2(0.2f, 0);
            }
            
            amountCranked = 0;
        }

        // The counter advances with turning speed, so faster turning plays the sound more often.
        soundCounter += Mathf.Abs(currGrowth) * Time.deltaTime * 180;

        // Winding uses a threshold of 2 + growthRate*32, and unwinding uses 35 + |currGrowth|*8,
        // e.g. growthRate 0.5 plays a sound every 18 units.
        if (soundCounter >= 2 + growthRate * 32 && amountCranked > 0 && currGrowth >= 0)
        {
            soundCounter = 0;
            gameObject.PlayAudio("crank_wind", transform);
        }
        else if (soundCounter >= 35 + Mathf.Abs(currGrowth) * 8 && amountCranked > 0 && currGrowth < 0)
        {
            soundCounter = 0;
            gameObject.PlayAudio("crank_wind", transform);
        }
    }

    public void triggerSwitch()
    {
        // Triggering has no effect once fully cranked; otherwise it resets growth to growthRate.
        if (amountCranked < maxCrank)
        {
            currGrowth = growthRate;
        }
    }
}
