/*
 * Pitches the gun up and down from vertical touch drags, building up a clamped angle.
 */
using UnityEngine;

public class FPSGunRotation : MonoBehaviour
{
    float rotationY = 0F;
    public int TouchIndex;
    public float sensitivityY = 0.5F;
    float w = Screen.width;
    float h = Screen.height;
    public float minimumY = -60F;
    public float maximumY = 60F;
    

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
                    // Touches to the right of the first quarter of the screen, or in its
                    // upper-left area, drive pitch. Touches in the lower-left area, or exactly at
                    // x = w/4, are ignored.
                    if (Input.GetTouch(i).position.x > (w / 4))
                    {
                        rotationY += Input.GetTouch(i).deltaPosition.y * sensitivityY;
                        // Example: rotationY of 55 plus a 20-pixel drag at 0.5 sensitivity gives
                        // 65, which is clamped to 60, so the X angle becomes -60. Several
                        // qualifying touches add together within one frame.
                        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                        transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);

                    }
                    if (Input.GetTouch(i).position.x < (w / 4))
                    {
                        if (Input.GetTouch(i).position.y > h / 2)
                        {

                            rotationY += Input.GetTouch(i).deltaPosition.y * sensitivityY;
                            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
                        }

                    }



                }

            }
        }


    }
}
