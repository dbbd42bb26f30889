/*
 * Switches between guns listed as GUIChangeGun children. Activation looks up an entry by ID and
 * activates it only if it has ammunition and the current gun can be released. Deactivation refuses
 * while the active gun's component is disabled or reloading. activeGun must be set through
 * ActiveSet before either method is called.
 */
using UnityEngine;

public class GunManager : MonoBehaviour {

    public GUIChangeGun defaultGun;

    private GUIChangeGun[] GunTab;
    private GUIChangeGun activeGun;

	void Start () {
        GunTab = GetComponentsInChildren<GUIChangeGun>();
	}

    public void ActiveSet(GUIChangeGun gun){
        activeGun = gun;
    }

    public bool Activation(int ID){
        for (int i=0; i<GunTab.Length; i++){
            if (GunTab[i].ID == ID){
                if (GunTab[i].ammunition != 0){
                    if (Deactivation()){
                        GunTab[i].Activation();
                        return true;
                    }else{
                        return false;
                    }
                }else{
                    // A gun with no ammunition plays its entry's sound instead and is not
                    // selected.
                    GunTab[i].audio.Play();
                    return false;
                }
            }
        }
        return false;
    }

    public void DefaultAct(){
        defaultGun.Activation();
    }

    public bool Deactivation(){
        if (!activeGun.gun.enabled || activeGun.gun.isReload())
            return false;
        else{
            activeGun.Deactivation();
            return true;
        }
    }
}
