/*
 * One weapon button in the inventory, tied by ID to named scene objects for its gun, sprite,
 * magazine and ammo texts. A tap, or the "Gun_" + ID button, asks GunManager to deactivate the
 * current gun. If that works and there is ammo, this gun is activated and registered as the active
 * one. TakeAmount counts the ammo down. At zero it dims the slot, deactivates the gun and hands
 * over to the default through GunManager and, if set, GUIGunSlot. A negative count is never shown
 * or decreased.
 */
using UnityEngine;

public class GUIChangeGun : MonoBehaviour
{
	public int ID;
	public bool activate;
	public bool defaultSlot;
	public bool restoreDefault;
	public Texture activeGun;
	public Texture inactiveGun;
	[HideInInspector] public Gun gun;

	private GameObject gunSprite;
	private GUIMagazine magazine;
	[HideInInspector] public int ammunition;
	private string key;
	[HideInInspector] public TextCounter amuText;
	[HideInInspector] public TextCounter amuTextShadow;
	
	private GUIGunSlot gunSlot;
	private GunManager gunManager;
	private GUITexture gunTexture;

	void Awake()
	{
		gun = GameObject.Find ("gunFire_" + ID).GetComponent<Gun>();
		// This name has a fixed "0" before the ID, so ID 3 looks for "gun_03" and ID 12 for
		// "gun_012".
		gunSprite = GameObject.Find ("gun_0" + ID);

		magazine = GameObject.Find ("magazine_" + ID).GetComponent<GUIMagazine>();
		amuText = GameObject.Find ("amuText_" + ID).GetComponent<TextCounter>();
		amuTextShadow = GameObject.Find ("amuTextShadow_" + ID).GetComponent<TextCounter>();

		key = "Gun_" + ID;

		gunSlot = transform.parent.GetComponent<GUIGunSlot>();
		gunManager = GameObject.FindGameObjectWithTag ("GunManager").GetComponent<GunManager>();

		gunTexture = GetComponent<GUITexture>();
	}

	void Start ()
	{
		// The count is copied from the gun once. After that this class keeps its own count.
		ammunition = gun.ammunition;
		amuText.Position(transform.position);
		if (ammunition >= 0)
		{
			amuText.Number(ammunition);
		}

		// A slot marked activate that starts with no ammo goes to the inactive branch and is
		// dimmed.
		if (activate && ammunition != 0)
		{
			gunSprite.SetActive(true);
			gun.Activation(false);
			gunManager.ActiveSet(this);
			gunTexture.texture = activeGun;
		}
		else
		{
			gunSprite.SetActive(false);
			gun.Deactivation();
			gunTexture.texture = inactiveGun;
			if (ammunition == 0)
			{
				Hide();
			}
		}
	}

	void Update()
	{
		// The active slot and a disabled texture ignore input.
		if (activate || !gunTexture.enabled) return;

		bool touched = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (guiTexture.HitTest(Input.GetTouch (i).position))
			{
				// Only touches that start this frame count, so holding a finger down doesn't fire
				// again.
				if (Input.GetTouch (i).phase == TouchPhase.Began)
				{
					touched = true;
				}
			}
		}

		if (touched || Input.GetButtonDown(key))
		{
			//Check ammo
			if (ammunition != 0)
			{
				//Checking active guns in the inventory
				if (gunManager.Deactivation())
				{
					Activation();
				}
			}
			//If no ammo
			else
			{
				// With no ammo, the only response is the slot's own sound.
				audio.Play();
			}
		}
	}
	
	//Guns activation
	public void Activation()
	{
		gunSprite.SetActive(true);
		magazine.Activation();
		gun.Activation(true);
		gunTexture.texture = activeGun;
		activate = true;
		gunManager.ActiveSet(this);
		
		gunSlot.ShowGun(ID);
	}
	
	//Gun deactivation
	public void Deactivation()
	{
		gunSprite.SetActive(false);
		magazine.Deactivation();
		gun.Deactivation();
		gunTexture.texture = inactiveGun;
		activate = false;
	}
	
	//Adds specified amount of ammo
	public void AddAmount(int ammu)
	{
		//If there is no ammo in the inventory
		if (ammunition == 0)
		{
			Show();
		}
		// The count is replaced, not added to. Example: 5 then AddAmount(30) gives 30. The slot is
		// shown again only when it was at 0.
		ammunition = ammu;
		amuText.Number(ammunition);
	}
	
	//Removes the specified amount of ammunition
	public void TakeAmount(int number)
	{
		// Example: 3 with number 1 leaves 2. Reaching exactly 0 starts the block below.
		if (ammunition > 0)
		{
			ammunition -= number;
			amuText.Number(ammunition);
		}
		
		//If no ammo is left
		if (ammunition == 0)
		{
			Hide();
			Deactivation();
			gunManager.DefaultAct();
			if (restoreDefault)
			{
				gunSlot.RestoreDefault();
			}
		}
	}

	void Hide()
	{
		Color temp = GetComponent<GUITexture>().color;
		// An empty slot stays visible at 15% opacity, and its shadow text is hidden.
		temp.a = 0.15f;
		GetComponent<GUITexture>().color = temp;
		amuText.opacity(0.15f);
		amuTextShadow.GetComponent<GUIText>().enabled = false;
	}

	void Show()
	{
		Color temp = GetComponent<GUITexture>().color;
		temp.a = 1f;
		GetComponent<GUITexture>().color = temp;
		amuText.opacity(1f);
		// The shadow comes back only while the main text is enabled.
		if (amuText.GetComponent<GUIText>().enabled)
		{
			amuTextShadow.GetComponent<GUIText>().enabled = true;
		}
	}
}
