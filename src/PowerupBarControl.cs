/*
 * Runs two powerup bars that slide in from opposite sides toward the centre as hits are reported,
 * flash once full, then slide back off screen. ReceiveCollisionInfo passes hits on only while a
 * bar is charging, ChargePowerup moves the bar transforms, and Update rereads each bar's local x
 * every frame to work out its state. Entering depletion sets selectPowerup on the Powerups
 * component of this object, which that component's Update consumes and clears. Start must run
 * first, because it caches both end positions and the goals' GoalControl components.
 */
using UnityEngine;

public class PowerupBarControl : MonoBehaviour 
{
    // Powerups class
    private Powerups powerups;

    // Every game object
    public  GameObject[] powerupBar = new GameObject[2];
    public  GameObject[] goal = new GameObject[2];
    private GoalControl[] goalControl = new GoalControl[2];

    // Storage
    private int[] powerupState = new int[2];
    /// <summary>
    /// Centre end of each bar's travel: its starting position with x set to 0. It is written back
    /// every frame while the bar is charged.
    /// </summary>
    private Vector3[] powerupBarCharged = new Vector3[2];
    /// <summary>
    /// Off-screen end of travel, on the same side the bar fills from. Depletion lerps toward it.
    /// </summary>
    private Vector3[] powerupBarOffPos = new Vector3[2];
    private bool[] barFull = new bool[2];

    /// <summary>
    /// Update leaves exactly one of charging, charged and depleting true per bar. Index 0 is the
    /// bar that fills from negative x, index 1 the bar that fills from positive x.
    /// </summary>
    public bool[] charging = new bool[2];
    public bool[] charged = new bool[2];
    public bool[] depleting = new bool[2];
    private bool[] flashBars = new bool[2];
    private float[] speed = new float[2];
    private bool[] fullSoundPlayed = new bool[2];
    private bool[] activatedSoundPlayed = new bool[2];

    // Misc
    private bool[] powerupActive = new bool[2];


    //Use this for initialization
    void Start () 
    {
        for (int i = 0; i < 2; ++i)
        {
            // Set Positions
            powerupBarCharged[i]          = powerupBar[i].transform.position;
            powerupBarCharged[i].x        = 0.0f;

            // Bar off screen
            powerupBarOffPos[i] = powerupBar[i].transform.position;

            // Set speed
            speed[i]   = 0.0f;

            fullSoundPlayed[i] = false;
            activatedSoundPlayed[i] = false;
        }

        // Set negative of width of screen
        powerupBarOffPos[0].x = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x) * -2.0f;
        // Twice the world x that ScreenToWorldPoint gives for the right screen edge, negative for
        // bar 0 and positive for bar 1, so each bar parks beyond its own side.
        powerupBarOffPos[1].x = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x) * 2.0f;

        // Access goal class                
        for (int i = 0; i < 2; ++i)
        {
            goalControl[i] = goal[i].GetComponent<GoalControl>();            
        }
        
        // Both bars start charging
        for (int i = 0; i < 2; ++i)
        {
            charging[i] = true;
            charged[i]  = false;
            depleting[i] = false;            
        }

        // Flash activation
        flashBars[0]       = false;
        flashBars[1]       = false;

        // Powerups
        powerups = GetComponent<Powerups>();
    }
	
	//Update is called once per frame
	void Update () 
    {
        // Current state
        float[] currentState = new float[2];

        // target state
        float[] targetState = new float[2];

        // Get current position of bars
        currentState[0] = powerupBar[0].transform.localPosition.x;
        // Bar 0 compares its x with 0, while bar 1 compares 0 with its x. This way "current <
        // target" means "not yet at centre" for both: bar 0 while x < 0, bar 1 while x > 0.
        currentState[1] = 0.0f;

        targetState[0] = 0.0f;
        targetState[1] = powerupBar[1].transform.localPosition.x;

        for (int i = 0; i < 2; ++i)
        {
            // Example: a charged bar 0 found at x -0.1 fails the first test (it is charged) and
            // the second (-0.1 < 0), so it falls to depleting. Once depleting, neither earlier
            // branch can match, so it stays depleting until the completion check below resets it.
            if ((currentState[i] < targetState[i]) && !charged[i] && !depleting[i])
            {
                // Powerup 1 is active and charging
                charging[i] = true;
                charged[i]  = false;
                depleting[i] = false;                
            }
            else if ((currentState[i] >= targetState[i]) && !depleting[i])
            {
                // Powerup is charged
                charging[i] = false;
                charged[i]  = true;
                depleting[i] = false;                
            }
            else
            {
                // Powerup is depleting
                charging[i] = false;
                charged[i]  = false;
                depleting[i] = true;                
            }

            // Writing the centre position back every frame absorbs overshoot, for example a 1.5
            // goal step that carried bar 0 to 1.45.
            if (charged[i] == true) 
            {
                if (fullSoundPlayed[i] == false)
                {
                    GameObject.Find("audioPowerupBarFull").GetComponent<AudioSource>().Play();
                    fullSoundPlayed[i] = true;
                }

                // Make sure they dont overflow
                powerupBar[i].transform.localPosition = powerupBarCharged[i];                

                charging[i] = false;
                charged[i]  = true;
                depleting[i] = false;

                // Flash now!
                flashBars[i] = true;                
            }

            if (depleting[i] == true)
            {
                // powerupActive makes this request fire only once per depletion.
                if (powerupActive[i] == false)
                {
                    // Activate new powerup
                    powerups.selectPowerup  = true;
                    powerupActive[i]        = true;
                } 

                if (activatedSoundPlayed[i] == false)
                {
                    GameObject.Find("audioPowerupActivated").GetComponent<AudioSource>().Play();
                    activatedSoundPlayed[i] = true;
                }
                
                // Flashing stops here. The slide below starts from the centre with a factor that
                // grows by 0.45 per second, so it ends after about 2.2 s (1 / 0.45); after one
                // second the bar is 45 percent of the way off.
                flashBars[i] = false;

                // When depleting, go color[0]
                powerupBar[i].GetComponent<Renderer>().material.color = _GLOBAL.color[0];

                // Increse speed
                speed[i] += 0.45f * Time.deltaTime;

                // Deplete = vector lerp toward off screen position
                powerupBar[i].transform.localPosition = Vector3.Lerp(powerupBarCharged[i], powerupBarOffPos[i], speed[i]);

                // Update positions
                if (i == 0)
                {
                    // This swaps in the off-screen x on the side opposite the bar's own value, so
                    // the test below reads as "reached or passed the off position" for both bars.
                    targetState[0] = powerupBarOffPos[0].x;
                }
                else
                {
                    currentState[1] = powerupBarOffPos[1].x;
                }
                                
                // Is this power up done depleting?
                if (currentState[i] <= targetState[i])
                {
                    // The test above uses the x read at the top of this frame, so completion is
                    // seen one frame after the slide reaches the off position. Clearing speed and
                    // all latches here starts a fresh charge cycle.
                    charging[i] = true;
                    charged[i]  = false;
                    depleting[i] = false;
                    speed[i]    = 0.0f;        
                    fullSoundPlayed[i] = false;
                    activatedSoundPlayed[i] = false;
                    powerupActive[i] = false;
                }
                        
                // Reset values
                targetState[0] = 0.0f;
                currentState[1] = 0.0f; 

            }
            
        }

        // Flash bar 1
        if (flashBars[0] == true)
        {
            // PingPong on Time.time * 15 swings from 0 to 1 and back every 2/15 of a second,
            // blending colour 0 and colour 4 of _GLOBAL.color.
            powerupBar[0].GetComponent<Renderer>().material.color = Color.Lerp(_GLOBAL.color[0], _GLOBAL.color[4], Mathf.PingPong(Time.time * 15, 1.0f));
        }

        // Flash bar 2
        if (flashBars[1] == true)
        {
            powerupBar[1].GetComponent<Renderer>().material.color = Color.Lerp(_GLOBAL.color[0], _GLOBAL.color[4], Mathf.PingPong(Time.time * 15, 1.0f));
        }

    }

    void ReceiveCollisionInfo(int i)
    {
        // 0 = powerup bar 01 charging
        // 1 = powerup bar 02 charging
        // 2 = goal 01
        // 3 = goal 02
        int pBar;
        // Codes 0 and 2 belong to bar 0. Every other value, including ones outside 0 to 3, goes to
        // bar 1.
        if ((i == 0) || (i == 2))
        {
            // Powerup bar 01
            pBar = 0;
        } 
        else 
        {
            pBar = 1;
        }

        if (charging[pBar] == true)
        {   
            // Power up is charging 
            ChargePowerup(i, pBar);
        }
    }

    /// <summary>
    /// Plain hits (codes 0 and 1) step 0.1 toward the centre and goal hits (2 and 3) step 1.5. Each
    /// moves the bar only while its world x is still on its own side of 0, and goal hits also need
    /// that goal's goalScored to be false.
    /// </summary>
    void ChargePowerup(int i, int pBar)
    {
        // Powerup bar 01
        if ((i == 0) && (powerupBar[pBar].transform.position.x < 0.0f))
        {   
            Vector3 updatePowerupPosition    = powerupBar[0].transform.position;
            updatePowerupPosition.x          = updatePowerupPosition.x + 0.1f; 
            powerupBar[0].transform.position = updatePowerupPosition;
        }

        // Powerup bar 02
        if ((i == 1) && (powerupBar[pBar].transform.position.x > 0.0f))
        {   
            
            Vector3 updatePowerupPosition    = powerupBar[1].transform.position;
            updatePowerupPosition.x          = updatePowerupPosition.x - 0.1f; 
            powerupBar[1].transform.position = updatePowerupPosition;
        }

        // Goal 01
        if ((i == 2) && (powerupBar[pBar].transform.position.x < 0.0f) && (goalControl[0].goalScored == false))
        {   
            Vector3 updatePowerupPosition    = powerupBar[0].transform.position;
            updatePowerupPosition.x          = updatePowerupPosition.x + 1.5f; 
            powerupBar[0].transform.position = updatePowerupPosition;
        }

        // Goal 02
        if ((i == 3) && (powerupBar[pBar].transform.position.x > 0.0f) && (goalControl[1].goalScored == false))
        {
            Vector3 updatePowerupPosition    = powerupBar[1].transform.position;
            updatePowerupPosition.x          = updatePowerupPosition.x - 1.5f; 
            powerupBar[1].transform.position = updatePowerupPosition;
        }
    }

    void UsePowerup()
    {
    }
}
