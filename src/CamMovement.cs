/*
 * While an arrow key is held, the object moves 0.3 units per frame within ±33 on x and ±19 on y.
 * The bound is checked before each step, so the object can overshoot by one step, for example from
 * x 32.9 to 33.2. Translate uses local axes, so the bounds assume an unrotated object.
 */
using UnityEngine;

public class CamMovement : MonoBehaviour
{
    public void Left(float num)
    {
        if(gameObject.transform.position.x > -33)
        {
            gameObject.transform.Translate(-num, 0, 0);
        }
    }
    public void Right(float num)
    {
        if(gameObject.transform.position.x < 33)
        {
            gameObject.transform.Translate(num, 0,0);
        }
    }
    public void Up(float num)
    {
        if (gameObject.transform.position.y < 19)
        {
            gameObject.transform.Translate(0, num, 0);
        }
    }
    public void Down(float num)
    {
        if(gameObject.transform.position.y > -19)
        {
            gameObject.transform.Translate(0, -num, 0);
        }
    }
    public void Update()
    {
        if (Input.GetKey("right"))
        {
            Right(0.3f);
        }
        if (Input.GetKey("left"))
        {
            Left(0.3f);
        }
        if (Input.GetKey("up"))
        {
            Up(0.3f);
        }
        if (Input.GetKey("down"))
        {
            Down(0.3f);
        }
    }
}
