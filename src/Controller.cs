/*
 * Pushes the attached Rigidbody each physics step while EmmiterScript.IsPlay() is true. The force
 * comes from the Horizontal and Vertical axes or, when UseAccelerometer is set and
 * OpenPanel.bComplete is true, from device tilt. Touching an object tagged Wall plays the attached
 * sound.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public bool UseAccelerometer;
    private AudioSource audioSource;
    private bool first;
    private float firstX;

    public float force = 1;

    private void Start()
    {
      audioSource = GetComponent<AudioSource>();
      first = true;
    }

    private void FixedUpdate()
    {
        Vector3 movement = Vector3.zero;

        if (EmmiterScript.IsPlay())
        {
            if (!UseAccelerometer)
            {
                movement.x = Input.GetAxis("Horizontal");
                movement.z = Input.GetAxis("Vertical");
            }
            else
            {
                if (OpenPanel.bComplete)
                {
                    // The first tilt sample is only stored in firstX, capped at 0.65, and that
                    // step applies a zero force.
                    if (first == true)
                    {
                        first = false;
                        firstX = -Input.acceleration.x;
                        
                        if (firstX > 0.65f) firstX = 0.65f;
                    }
                    else
                    {
                        Vector3 dir = Input.acceleration;

                        // Device y maps to world -x and device x to world z. A vector longer than
                        // 1 is scaled to length 1, so (0.9, 0.9) becomes about (0.71, 0.71).
                        movement.x = -dir.y;
                        movement.z =  dir.x;
                        if( movement.sqrMagnitude > 1f)
                        {                  
                            movement.Normalize();
                        }
                    }
                }
            }
            rigidbody.AddForce(movement * force);    
        }
    }

    void OnCollisionEnter(Collision collision)
    {
      if (collision.gameObject.CompareTag("Wall"))
      {
        audioSource.Play();
      }
    }
}
