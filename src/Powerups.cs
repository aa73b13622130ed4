using UnityEngine;

/// <summary>
/// Turns the selectPowerup request into one selection per frame in which it is set.
/// </summary>
public class Powerups : MonoBehaviour 
{
    public bool selectPowerup;

    //Use this for initialization
    void Start () 
    {
        
    }
    
    //Update is called once per frame
    void Update () 
    {
        if (selectPowerup == true)
        {
            SelectPowerup();
            // Cleared right after selecting, so a request that stays set for a frame still counts
            // only once.
            selectPowerup = false;
        }
    }
    
    void SelectPowerup()
    {
        // Random.Range with ints excludes the maximum, so this yields only 1 or 2.
        int random = Random.Range(1, 3);
        Debug.Log("Powerup Selected = " + random + ".");
    }
}
