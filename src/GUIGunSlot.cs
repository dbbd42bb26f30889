/*
 * Keeps one gun slot visible among the GUIChangeGun children. Start hides every slot except the
 * default, ShowGun moves the visible slot to the one with a given ID, and RestoreDefault moves it
 * back. currentIndex tracks the slot on show and defaultIndex the one RestoreDefault returns to;
 * both stay -1 if no child is marked as default.
 */
using UnityEngine;

public class GUIGunSlot : MonoBehaviour {

    private GUIChangeGun[] gunsSlot;

    private int defaultIndex = -1;
    private int currentIndex = -1;

	// Use this for initialization
	void Start () {
        gunsSlot = GetComponentsInChildren<GUIChangeGun>();
        for (int i=0; i<gunsSlot.Length; i++){
            // If several children set defaultSlot, the last one found becomes both default and
            // current. The default slot's own texture and texts are left as they are.
            if (gunsSlot[i].defaultSlot){
                defaultIndex = i;
                currentIndex = i;
            }else{
                gunsSlot[i].GetComponent<GUITexture>().enabled = false;
                gunsSlot[i].amuText.GetComponent<GUIText>().enabled = false;
                gunsSlot[i].amuTextShadow.GetComponent<GUIText>().enabled = false;
            }
        }
	}

    public void ShowGun(int ID){
        // Asking for the slot already on show changes nothing, and an ID that matches no slot
        // leaves the display as it is.
        if (gunsSlot[currentIndex].ID == ID)
            return;
        for (int i=0; i<gunsSlot.Length; i++){
            if (gunsSlot[i].ID == ID){
                gunsSlot[currentIndex].GetComponent<GUITexture>().enabled = false;
                gunsSlot[currentIndex].amuText.GetComponent<GUIText>().enabled = false;
                gunsSlot[currentIndex].amuTextShadow.GetComponent<GUIText>().enabled = false;
                gunsSlot[i].GetComponent<GUITexture>().enabled = true;
                gunsSlot[i].amuText.GetComponent<GUIText>().enabled = true;
                // The shadow text is turned on only when the slot has ammunition left, so an empty
                // slot shows just its texture and main text.
                if (gunsSlot[i].ammunition > 0)
                    gunsSlot[i].amuTextShadow.GetComponent<GUIText>().enabled = true;
                currentIndex = i;
                return;
            }
        }
    }

    public void RestoreDefault(){
        if (currentIndex != defaultIndex){
            gunsSlot[currentIndex].GetComponent<GUITexture>().enabled = false;
            gunsSlot[currentIndex].amuText.GetComponent<GUIText>().enabled = false;
            gunsSlot[currentIndex].amuTextShadow.GetComponent<GUIText>().enabled = false;
            gunsSlot[defaultIndex].GetComponent<GUITexture>().enabled = true;
            gunsSlot[defaultIndex].amuText.GetComponent<GUIText>().enabled = true;
            if (gunsSlot[defaultIndex].ammunition > 0)
                gunsSlot[defaultIndex].amuTextShadow.GetComponent<GUIText>().enabled = true;
            currentIndex = defaultIndex;
        }
    }
}
