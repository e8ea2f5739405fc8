/*
 * Moves a platform between its start position and a destination in one of two modes. In Linear
 * mode, Move sets the child rigidbody's velocity toward a target, and Update stops it within 0.1
 * units and spins the bearing while it travels. In Exponential mode, Update places the gate along
 * the start-to-destination line in proportion to a levelSwitch crank's amountCranked over
 * maxCrank. OnDrawGizmos lays out the destination, gate position and rail from length in the
 * editor.
 */
using UnityEngine;

public class PlatformGate : MonoBehaviour
{
    public Transform destination;
    public Transform bearing;
    public Transform plat;
    public float length;
    public SpriteRenderer rail;
    public bool verticle;
    public MoveType moveType;
    public float speed;
    public bool reversable;

    /// <summary>
    /// An object whose children hold the levelSwitch read every frame in Exponential mode.
    /// </summary>
    public GameObject crank;

    /// <summary>
    /// True once sent toward the destination; Update reads it to pick which end to stop at.
    /// </summary>
    bool open = false;
    Vector3 startingPos;
    Rigidbody2D rb;
    Vector2 direction;
    

    public enum MoveType
    {
        Linear, Exponential
    }


    // Start is called before the first frame update
    public void Start()
    {
        // Recorded once; Move and the Exponential placement both measure from it.
        startingPos = gameObject.transform.position;

        // The rigidbody comes from this object or a child, and Linear mode drives it by velocity.
        rb = gameObject.GetComponentInChildren<Rigidbody2D>();
    }

    // Update is called once per frame
    public void Update()
    {
        if(moveType == MoveType.Linear)
        {
            if(open && Vector2.Distance(plat.position, destination.position) < 0.1f)
            {
                rb.velocity = new Vector2(0, 0);
            }
            else if(!open && Vector2.Distance(plat.position, startingPos) < 0.1f)
            {
                rb.velocity = new Vector2(0, 0);
            }
            else
            {
                // While moving, the bearing turns speed/2 degrees per frame, e.g. speed 4 gives 2
                // degrees.
                bearing.eulerAngles += Vector3.forward * speed / 2;
            }
        }
        else
        {
            if(crank != null)
            {
                // Position is start plus the unit direction times amountCranked times
                // distance/maxCrank, e.g. distance 10, maxCrank 100 and amountCranked 50 place it
                // 5 units along, halfway.
                transform.position = (Vector2)(new Vector3(startingPos.x, startingPos.y) + (destination.position - startingPos).normalized * (crank.GetComponentInChildren<levelSwitch>().amountCranked * (Vector2.Distance(destination.position, startingPos) / crank.GetComponentInChildren<levelSwitch>().maxCrank)));
                // The angle is set absolutely at 3 degrees per crank unit, so the bearing follows
                // winding and unwinding.
                bearing.eulerAngles = Vector3.forward * crank.GetComponentInChildren<levelSwitch>().amountCranked * 3;
            }
            else
            {
                // Exponential mode requires a crank; without one, every frame throws.
                throw new System.NullReferenceException("No crank is set.");
            }
        }
    }

    public void Move()
    {
        if (moveType == MoveType.Linear)
        {
            if (!open)
            {
                open = true;
                // The direction is measured from plat's current position, so a reversal mid-travel
                // heads straight back.
                direction = destination.position - plat.position;
                rb.velocity = direction.normalized * speed;
            }
            else if (reversable)
            {
                // Only reversable gates return; otherwise, calls after opening do nothing.
                open = false;
                direction = startingPos - plat.position;
                rb.velocity = direction.normalized * speed;
            }
        }
        else
        {
            // Crank-driven gates are positioned only by Update, so Move is rejected.
            throw new System.InvalidOperationException("Platform is not in linear mode. Move cannot be called.");
        }
    }

    public void NewCrank(GameObject newCrank)
    {
        // Carries the old crank's progress to the new one so the gate keeps its place; the current
        // crank must already be set.
        float amountCranked = crank.GetComponentInChildren<levelSwitch>().amountCranked;
        crank = newCrank;
        crank.GetComponentInChildren<levelSwitch>().amountCranked = amountCranked;
    }

    public void OnDrawGizmos()
    {
        if (verticle)
        {
            // The y component comes out as length, e.g. length 30 places the destination at local
            // y 30 and the gate at local y -30.
            destination.localPosition = new Vector2(destination.localPosition.x, length/10) * 10;

            transform.localPosition = new Vector2(transform.localPosition.x, length / -10) * 10;

            // Rail length is length*10 plus 10 with the sign of length, e.g. 3 gives 40 and -3
            // gives -40.
            rail.size = new Vector2(5.8f, length * 10 + 10*(Mathf.Abs(length) / length));
        }
        else
        {
            destination.localPosition = new Vector2(length/10, destination.localPosition.y) * 10;

            transform.localPosition = new Vector2(length/-10, transform.localPosition.y) * 10;

            rail.size = new Vector2(5.8f, length * 10 + 10*(Mathf.Abs(length) / length));
        }

        // Previews the end position with a wire box the size of the first SpriteRenderer found on
        // this object or its children.
        Gizmos.DrawWireCube(destination.position, gameObject.GetComponentInChildren<SpriteRenderer>().bounds.size);
    }
}
