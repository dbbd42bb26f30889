/*
 * Builds a grid of bullet icons, one per round, sized by the gun's upgrade level, and shows or
 * hides icons as rounds are added or spent. amount counts the visible rounds and marks where
 * AddAmount and TakeAmount start. Activation and Deactivation switch every icon's texture on or
 * off without changing amount; an inactive magazine starts with amount 0.
 */
using UnityEngine;

public class GUIMagazine : MonoBehaviour {

    public bool activate;
    public int ID;
    public GameObject bullet;
    public int maxAmount;
    public int[] maxAmountLevel;
    public float interval_x;
    public float interval_y;
    public int rowMax=20;

    private int amount;

    private GameObject[] magazine;
    private GameControl gameControl;

	void Awake () {
        GameObject objGameControl = GameObject.FindWithTag("GameControl");
        if (objGameControl != null){ gameControl = objGameControl.GetComponent<GameControl>(); }

        if (gameControl != null){
            int gunLevel = gameControl.GunLevel(ID);
            if (gunLevel > 0){
                // Level n adds maxAmountLevel[n-1], and a level past the table's end uses the last
                // entry. Example: maxAmount 10, table {2, 5}, level 3 gives 10 + 5 = 15.
                if (maxAmountLevel.Length >= gunLevel){ 
                    maxAmount += maxAmountLevel[gunLevel-1]; 
                }else if (maxAmountLevel.Length > 0){ 
                    maxAmount += maxAmountLevel[maxAmountLevel.Length-1]; 
                }
            }
        }

        magazine = new GameObject[maxAmount];

        int extra=0;
        float intervalA=0f;
        for (int i=0; i<magazine.Length; i++){
            // From index rowMax on, icons start a second row back at the left edge, interval_y
            // lower. With rowMax 20, icon 23 sits 3 intervals right on the second row.
            if (i == rowMax){
                extra = rowMax;
                intervalA = interval_y;
            }
            magazine[i] = Instantiate(bullet, new Vector2(transform.position.x+(i-extra)*interval_x, transform.position.y-intervalA), transform.rotation) as GameObject;
            magazine[i].transform.parent = transform;
        }

        if (activate)
            amount = maxAmount;
        else
            Deactivation ();
	}

    public void AddAmount(int number){
        for (int i=amount; i<amount+number;i++)
            magazine[i].GetComponent<GUIBullet>().Show();
        amount += number;
    }

    public void TakeAmount(int number){
        // Hides icons from the top down: amount 5 and number 2 hide icons 4 and 3, which leaves
        // amount at 3.
        for (int i=amount-1; i>amount-1-number;i--)
            magazine[i].GetComponent<GUIBullet>().Hide();
        amount -= number;
    }

    public void Activation(){
        for (int i=0; i<magazine.Length; i++)
            magazine[i].GetComponent<GUITexture>().enabled = true;
        activate = true;
    }

    public void Deactivation(){
        for (int i=0; i<magazine.Length; i++)
            magazine[i].GetComponent<GUITexture>().enabled = false;
        activate = false;
    }
}
