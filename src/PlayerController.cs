using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public Transform whipCastEnd;
    public LayerMask whipLayer;
    public float gravityPower = 4;
    public float speed = 10;
    public float acceleration = 9;
    public float decceleration = 5;
    public Rigidbody2D rb;
    public DistanceJoint2D whipJoint;
    public Transform whipPoint;
    public LineRenderer lineRenderer;

    /// <summary>
    /// Lays the whip line from the player to whipPoint.
    /// </summary>
    public void UpdateWhipPoint()
    {
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, whipPoint.position);
    }
}
