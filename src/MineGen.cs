/*
 * Gives the player a limited stock of mines. It works like the grenade thrower but drops each mine
 * in place with no velocity. Awake caps the stock from the bag upgrade level and clamps the
 * starting count. Update reads the on-screen mine button or the Mine input, and Throw spawns a
 * mine, updates the counter text found by name and turns off the on-screen button at zero. AddMine
 * turns the button back on and clamps the total to numberMax.
 */
using UnityEngine;

public class MineGen : MonoBehaviour {

    public Rigidbody2D mine;
    public float time;
    public int number;
    public int[] numberMaxLevel;
    public int numberMax=5;

    private TextCounter mineText;
    private PlayerControl playerControl;
    private GameControl gameControl;
    private bool pause=false;

    void Awake () {
        playerControl = GetComponentInParent<PlayerControl>();
        mineText = GameObject.Find("mineText").GetComponent<TextCounter>();

        GameObject objGameControl = GameObject.FindWithTag("GameControl");
        if (objGameControl != null){ gameControl = objGameControl.GetComponent<GameControl>(); }

        if (gameControl != null){
            int bagLevel = gameControl.bagLevel;
            if (bagLevel > 0){
                // Level n adds numberMaxLevel[n-1], and levels beyond the table use its last
                // entry.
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
            playerControl.control.GUIMine.enabled = false;
        }
    }
    
    void Update () {
        if (playerControl.control.GUIActive()){
            if (playerControl.control.Mine()){
                Throw();
            }
        }else{
            if (Input.GetButtonDown("Mine")){
                Throw();
            }
        }
    }

    private void Throw(){
        if (number == 0 || pause)
            return;
        // pause enforces a cooldown of time seconds between drops, which PauseFalse clears.
        pause = true;
        Invoke("PauseFalse", time);
        Instantiate(mine, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,0)));
        number--;
        mineText.Number(number);
        if (number == 0){
            playerControl.control.GUIMine.enabled = false;
        }
    }
    public void PauseFalse(){
        pause = false;
    }

    public void AddMine(int num){
        if (number == 0){
            playerControl.control.GUIMine.enabled = true;
        }
        number += num;
        if (number > numberMax)
            number = numberMax;
        mineText.Number(number);
    }
}
