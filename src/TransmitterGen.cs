/*
 * Awake works out the cap from GameControl's bag level and trims the starting count to it, and
 * Start hides the Bombs button when the count is zero. Each frame, Update reads the on-screen
 * Bombs button or the Bombs input and calls Throw. Throw places a transmitter at this object,
 * counts down, rewrites transmitterText and blocks further throws until PauseFalse runs time
 * seconds later. AddTransmitter refills up to the cap and shows the button again when the count
 * was zero.
 */
using UnityEngine;

/// <summary>
/// Drops transmitters with a cooldown, each using one of the player's batteries. The count stays
/// between 0 and a cap that the bag level raises.
/// </summary>
public class TransmitterGen : MonoBehaviour {

    public Rigidbody2D transmitter;
    public float time;
    public int number;
    public int[] numberMaxLevel;
    public int numberMax=5;

    private TextCounter transmitterText;
    private PlayerControl playerControl;
    private Equipment equipment;
    private GameControl gameControl;
    private bool pause=false;

    void Awake () {
        playerControl = GetComponentInParent<PlayerControl>();
        equipment = GetComponentInParent<Equipment>();
        transmitterText = GameObject.Find("transmitterText").GetComponent<TextCounter>();

        GameObject objGameControl = GameObject.FindWithTag("GameControl");
        if (objGameControl != null){ gameControl = objGameControl.GetComponent<GameControl>(); }

        if (gameControl != null){
            int bagLevel = gameControl.bagLevel;
            // Bag level n adds entry n - 1 of the table, and a level past its end adds the last
            // entry, so with entries 1, 2, 3, 4 and the base cap of 5, level 2 gives 7 and level 6
            // gives 9.
            if (bagLevel > 0){
                if (numberMaxLevel.Length >= bagLevel){ 
                    numberMax += numberMaxLevel[bagLevel-1]; 
                }else if (numberMaxLevel.Length > 0){ 
                    numberMax += numberMaxLevel[numberMaxLevel.Length-1]; 
                }
            }
        }
        if (number > numberMax)
            number = numberMax;
	}

    void Start () {
        if (number == 0){
            playerControl.control.GUIBombs.enabled = false;
        }
    }
    
    void Update () {
        // The Bombs button is read only while the on-screen controls are inactive.
        if (playerControl.control.GUIActive()){
            if (playerControl.control.Bombs()){
                Throw();
            }
        }else{
            if (Input.GetButtonDown("Bombs")){
                Throw();
            }
        }
    }

    private void Throw(){
        // Each drop needs a battery.
        if (number == 0 || pause || equipment.batteries < 1)
            return;
        // Set before the transmitter is placed; the Invoke below clears it, so Throw returns at
        // once until time seconds have passed.
        pause = true;
        Invoke("PauseFalse", time);
        Instantiate(transmitter, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,0)));
        equipment.TakeBattery(1);
        number--;
        transmitterText.Number(number);
        if (number == 0){
            playerControl.control.GUIBombs.enabled = false;
        }
    }
    public void PauseFalse(){
        pause = false;
    }

    public void AddTransmitter(int num){
        // The button is shown again before the count goes up from zero, because Throw hid it when
        // the count reached zero.
        if (number == 0){
            playerControl.control.GUIBombs.enabled = true;
        }
        number += num;
        if (number > numberMax)
            number = numberMax;
        transmitterText.Number(number);
    }
}
