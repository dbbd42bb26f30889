/*
 * Gives the player a limited stock of grenades. Awake sets the stock cap from the bag upgrade
 * level and clamps the starting count. Update watches either the on-screen button or the Grenade
 * input, and Throw spawns a spinning grenade aimed by the player's facing. The count is mirrored
 * to a text counter found by name, and the on-screen grenade button is turned off when the stock
 * reaches zero and back on by AddGrenade.
 */
using UnityEngine;

public class GrenadeGen : MonoBehaviour {

    public Rigidbody2D grenade;
    public float speed_x=20f;
    public float speed_y;
    public float rotation;
    public float time;
    public int number;
    public int[] numberMaxLevel;
    public int numberMax=5;

    private TextCounter grenadeText;
    private PlayerControl playerControl;
    private GameControl gameControl;
    private bool pause=false;

    void Awake () {
        playerControl = GetComponentInParent<PlayerControl>();
        grenadeText = GameObject.Find("grenadeText").GetComponent<TextCounter>();

        GameObject objGameControl = GameObject.FindWithTag("GameControl");
        if (objGameControl != null){ gameControl = objGameControl.GetComponent<GameControl>(); }

        if (gameControl != null){
            int bagLevel = gameControl.bagLevel;
            if (bagLevel > 0){
                // Level n adds entry n-1 of the table, and higher levels reuse the last entry.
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
            playerControl.control.GUIGrenade.enabled = false;
        }
    }
    
    void Update () {
        // While the on-screen controls are active, keyboard input is ignored, and the other way
        // round.
        if (playerControl.control.GUIActive()){
            if (playerControl.control.Grenade()){
                Throw();
            }
        }else{
            if (Input.GetButtonDown("Grenade")){
                Throw();
            }
        }
    }

    private void Throw(){
        if (number == 0 || pause)
            return;
        // pause blocks further throws until PauseFalse runs time seconds later, which gives a
        // cooldown between grenades.
        pause = true;
        Invoke("PauseFalse", time);
        Rigidbody2D grenadeClone = Instantiate(grenade, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
        if (playerControl.facingRight){
            grenadeClone.velocity = new Vector2(speed_x, speed_y);
            grenadeClone.AddTorque(rotation);
        }else{
            // Facing left mirrors the sprite and negates both horizontal speed and spin.
            Vector3 scale = grenadeClone.transform.localScale;
            scale.x *= -1;
            grenadeClone.transform.localScale = scale;
            grenadeClone.velocity = new Vector2(-speed_x, speed_y);
            grenadeClone.AddTorque(-rotation);
        }
        number--;
        grenadeText.Number(number);
        if (number == 0){
            playerControl.control.GUIGrenade.enabled = false;
        }
    }
    public void PauseFalse(){
        pause = false;
    }

    public void AddGrenade(int num){
        if (number == 0){
            playerControl.control.GUIGrenade.enabled = true;
        }
        number += num;
        // Pickups cannot raise the stock above numberMax; anything over it is discarded.
        if (number > numberMax)
            number = numberMax;
        grenadeText.Number(number);
    }
}
