/*
 * Carries a load under a parachute. On first touching a Ground-tagged collider, it plays the
 * landing animation and releases the load as a separate physics body with its collider turned on.
 */
using UnityEngine;

public class Parachute : MonoBehaviour {

    private Animator anim;
    private GameObject load;
    private GameObject loadCol;
    private bool landed=false;

	void Awake () {
        anim = transform.GetComponent<Animator>();
        load = transform.FindChild("load").gameObject;
        loadCol = load.transform.FindChild("col").gameObject;
        loadCol.SetActive(false);
	}
	void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Ground" && !landed){
            anim.SetTrigger("Landed");
            // Unparenting the load before adding a Rigidbody2D lets it fall on its own, and landed
            // stops this from happening twice.
            load.transform.parent = null;
            loadCol.SetActive(true);
            load.AddComponent<Rigidbody2D>();
            landed = true;
        }
	}
}
