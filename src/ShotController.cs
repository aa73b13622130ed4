/*
 * Grows a shot from normal to charged while it waits, then launches it along its own up axis when
 * MoveShotForward runs. Update advances the charge until firing and sets velocity every frame from
 * the mode chosen at launch. It also pins rotation to 0 or 180 degrees about z, based on the first
 * vertical direction seen after launch.
 */
using UnityEngine;

public class ShotController : MonoBehaviour 
{
    public float normalShotSpeed;
    public float chargedShotSpeed;
    public float chargeSpeed;
    /// <summary>
    /// Charge progress; it passes 1 after about chargeSpeed seconds, for example 2 seconds when
    /// chargeSpeed is 2.
    /// </summary>
    private float chargeTime;
    private bool shotFired;
    public bool shotCharged;
    private Animator anim;
    private bool moveShotForwardNormal;
    private bool moveShotForwardCharged;
    public AudioClip[] audioShot = new AudioClip[18];
    private bool shotDirectionLock;
    private AudioSource sound;
    private bool isMovingUp = true;
    private Vector3 correctShotRotation01;
    private Vector3 correctShotRotation02;
    
    void Awake () 
    {
        anim = GetComponent<Animator>();
        // The collider and particles stay off until MoveShotForward turns them on, so an unfired
        // shot does not collide.
        GetComponent<BoxCollider>().enabled = false;
        gameObject.GetComponent<ParticleSystem>().enableEmission = false;

        // Sounds
        sound       = GetComponent<AudioSource>();
        // The int Range excludes the maximum, so Length reaches the last clip in audioShot.
        sound.clip  = audioShot[Random.Range(0, audioShot.Length)];

        // Possible Shot angle 01
        correctShotRotation01      = new Vector3(0.0f, 0.0f, 0.0f);

        // Possible Shot angle 02 
        correctShotRotation02 = new Vector3(0.0f, 0.0f, 180.0f);
    }

    void Update () 
    {
        if (shotFired == false)
        {
            if (chargeTime <= 1.0f)
            {
                chargeTime += Time.deltaTime / chargeSpeed;
            }
            else  // Updated to fully charged
            {
                // This branch repeats every frame once the charge passes 1, until the shot fires.
                // shotCharged at launch then selects the charged speed and the lower pitch.
                shotCharged = true;
                gameObject.GetComponent<Rigidbody>().mass = 5.0f;    
                
                // Grow shot when charged
                transform.localScale = new Vector3 (2.7f,2.7f,1.0f);
                
                // Switch tag to avoid powerup bar charging when charged shot hit barrier
                gameObject.tag = "ShotCharged";

            }
        }

        // Shots Follow Its Forward
        if (moveShotForwardNormal == true)
        {
            GetComponent<Rigidbody>().velocity = transform.up * normalShotSpeed; 
        }
        else if (moveShotForwardCharged == true)
        {
            GetComponent<Rigidbody>().velocity = transform.up * chargedShotSpeed; 
        }

        // Lock shot direction enable
        if ((shotFired == true) && (shotDirectionLock == false))
        {
            // The first frame after firing with nonzero vertical velocity sets isMovingUp and
            // closes the lock. Zero vertical velocity leaves the lock open and isMovingUp at its
            // default of true.
            if (gameObject.GetComponent<Rigidbody>().velocity.y > 0.0f)
            {
                isMovingUp = true;
                shotDirectionLock = true;    
            }       
        }
        if ((shotFired == true) && (shotDirectionLock == false))
        {
            if (gameObject.GetComponent<Rigidbody>().velocity.y < 0.0f)
            {
                isMovingUp = false;
                shotDirectionLock = true;
            }
        }

        // Lock shot direction 01 active
        if ((shotFired == true) && (isMovingUp == true))
        {
            // Pinning rotation to 0 or 180 about z flips transform.up, so the velocity set from
            // transform.up keeps pointing in the locked direction.
            gameObject.transform.eulerAngles = correctShotRotation01;
        }
        // Lock shot direction 02 active
        else  if ((shotFired == true) && (isMovingUp == false))
        {
            gameObject.transform.eulerAngles = correctShotRotation02;
        }
    }

    void MoveShotForward()
    {
        shotFired = true;
        if (shotCharged == false)
        {
            moveShotForwardNormal = true;    
        }
        else
        {
            sound.pitch = 0.9f;
            moveShotForwardCharged = true;
        }
        
        gameObject.GetComponent<ParticleSystem>().enableEmission = true;

        // Play sound
        sound.clip = audioShot[Random.Range(0, audioShot.Length - 1)];
        if (_GLOBAL.musicIsOn == 0)
        {
            sound.Play();
        }
        
        GetComponent<BoxCollider>().enabled = true;
    }
}
