/*
 * Moves a bullet sprite each frame by subtracting a step vector, decay, from its position. In
 * Normal mode the step follows the parent's z rotation, and in MoveToBall it steps toward Ball on
 * both axes. MoveCure has no branch, so it keeps the last step.
 */
using UnityEngine;

public class TestBullet : MonoBehaviour {
    public MoveType type;

    public GameObject Ball;

    public Vector2 decay = Vector2.zero;

    public float speed = 0.001f;

    public bool isShoot;
    void Start()
    {
       
    }

    public enum MoveType
    {
        Normal,
        MoveToBall,
        MoveCure,//贝塞尔曲线
    }
	// Update is called once per frame
	void Update () 
    {

        // The angle is normalized to 0 to 360. Only exactly 0, 90, 180 or 270 change decay, and
        // other angles keep the previous step. Example: angle 0 sets decay to (0, -speed), so the
        // subtraction moves the bullet up by speed.
        float angle = transform.parent.localRotation.eulerAngles.z > 0 ? transform.parent.localRotation.eulerAngles.z % 360 : (transform.parent.localRotation.eulerAngles.z + 360) % 360;
        if (type == MoveType.Normal)
        {
            if (angle == 0)
            {
                decay = new Vector2(0, -1f * speed);
            }
           else if (angle == 180)
            {
                decay = new Vector2(0, 1f * speed);
            }
            else if (angle == 90)
            {
                decay = new Vector2(1f * speed, 0);
            }
            else if (angle == 270)
            {
                decay = new Vector2(-1f * speed, 0);
            }
        }
        else if (type == MoveType.MoveToBall)
        {
            // _decay points at the ball; decay is stored against it, as the move below subtracts it.
            Vector2 _decay = Vector2.zero;
            // Each axis takes a full speed step, so the bullet moves diagonally. An equal
            // coordinate counts as not greater: equal x steps left.
            if (Ball.transform.position.x - transform.position.x > 0)
            {
                _decay += new Vector2(1f * speed, 0);
            }
            else
            {
                _decay += new Vector2(-1f * speed, 0);
            }

            if (Ball.transform.position.y - transform.position.y > 0)
            {
                _decay += new Vector2(0, 1f * speed);
            }
            else
            {
                _decay += new Vector2(0, -1f * speed);
            }
            decay = -_decay;
        }
        transform.position -= new Vector3(decay.x, decay.y,0);

	}

    
}
