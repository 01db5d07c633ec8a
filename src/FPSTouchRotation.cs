/*
 * Turns the object about its Y axis from the horizontal drag of any touch.
 */
using UnityEngine;

public class FPSTouchRotation : MonoBehaviour
{
    float rotationY = 0F;
    public int TouchIndex;
    public float sensitivityX = 0.5F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    Transform currentPosition;

    // Use this for initialization
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        if (!Constants.isGameOver)
        {
            int count = Input.touchCount;
            if (Input.touchCount > 0)
            {

                for (int i = 0; i < count; i++)
                {


                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {

                        // Yaw is not clamped: a 20-pixel rightward move at 0.5 sensitivity rotates
                        // 10 degrees, and moving touches held at the same time each add their own
                        // rotation.
                        transform.Rotate(0, Input.GetTouch(i).deltaPosition.x * sensitivityX, 0);

                    }

                }

            }
        }

    }
}
