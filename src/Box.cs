/*
 * Breakable box that loses resistance on each Impact and is knocked away from the transform that
 * hit it. Each time resistance drops past a level's threshold it swaps sprites and releases that
 * level's fragment group. Start picks one random bonus prefab and caches each level's BoxFragment
 * children. When resistance reaches zero it spawns the bonus, turns off its collider and destroys
 * itself two seconds later through Des.
 */
using UnityEngine;

public class Box : MonoBehaviour 
{
	/// <summary>
	/// One damage stage: res is the resistance threshold, sprite is the look below it, and fraLevel
	/// is the hidden group whose fragments fly off when the stage is reached.
	/// </summary>
	[System.Serializable]
	public struct BoxLevel
	{
		public float res;
		public Sprite sprite;
		
		public GameObject fraLevel;
		[HideInInspector]
		public BoxFragment[] fragments;
		
	}

	public float resistance;
	public GameObject[] bonusesTab;
	
	public float factor = 1f;
	
	public BoxLevel[] boxLevels;
	
	SpriteRenderer spriteRen;
	
	GameObject bonus;
	
	//---------------------------------------------------------------------

	void Start () 
	{
		spriteRen = GetComponent<SpriteRenderer>();
			
		if(bonusesTab.Length > 0)
		{	
			int index = Random.Range(0, bonusesTab.Length);
			bonus = bonusesTab[index];
		}
		
		for(int x=0; x < boxLevels.Length; x++)
		{
			// The group is switched on only long enough for GetComponentsInChildren, which skips
			// inactive objects, to find its fragments, and is then hidden again until its stage.
			boxLevels[x].fraLevel.SetActive(true);
			boxLevels[x].fragments = boxLevels[x].fraLevel.GetComponentsInChildren<BoxFragment>();
			boxLevels[x].fraLevel.SetActive(false);
			// Each group's break sound fades linearly to silence at 45 units.
			boxLevels[x].fraLevel.audio.rolloffMode = AudioRolloffMode.Linear;
			boxLevels[x].fraLevel.audio.maxDistance = 45f;
	
		}
	}

	//---------------------------------------------------------------------

	public void Impact(float for_x, float for_y, Transform pos)
	{

		// Damage is the mean of the two forces: 20 and 10 remove 15 resistance. Only after this
		// does factor scale the knockback.
		resistance -= (for_x + for_y) / 2;
		
		for_x *= factor;
		for_y *= factor;
		
		// Flipping the sign on each axis makes the box move away from pos.
		if(transform.position.x - pos.position.x < 0f)
		{
			for_x *= -1f;
		}	
		
		if(transform.position.y - pos.position.y < 0f)
		{
			for_y *= -1f;
		}	
		
		rigidbody2D.velocity = new Vector2(for_x, for_y);

		// sprite changing
		for(int x=0; x < boxLevels.Length; x++)
		{
			// Every level whose threshold now exceeds resistance fires, in array order, so a big
			// hit can pass several levels at once and the last one's sprite stays.
			if(boxLevels[x].res  >  resistance)
			{
				spriteRen.sprite = boxLevels[x].sprite;
				
				for(int i=0; i < boxLevels[x].fragments.Length; i++)
				{
					BoxFragment fra = boxLevels[x].fragments[i];
					GameObject go = fra.gameObject;
	
					// Unparenting drops the box's scaling, so the fragment's scale is rebuilt as
					// the box scale times its own local scale.
					Vector3 scale = transform.localScale;
					scale.x *= go.transform.localScale.x;
					scale.y *= go.transform.localScale.y;
					
					go.transform.parent = null;

					go.transform.localScale = scale;
					
					go.rigidbody2D.velocity  = new Vector2(for_x * fra.factor_x, for_y * fra.factor_y);
					go.rigidbody2D.AddTorque(for_x * -fra.factor_r);
				}
				
				boxLevels[x].fraLevel.SetActive(true);
				boxLevels[x].fraLevel.audio.Play();
				
				// Pushing the threshold to -100 keeps this stage from firing again on later
				// impacts.
				boxLevels[x].res = -100f;
			}
		}
		
		if(resistance <= 0)
		{
			if(bonus != null)
			{
				GameObject spawned = Instantiate(bonus, transform.position, bonus.transform.rotation) as GameObject;
				if(spawned != null && spawned.rigidbody2D != null)
				{
					spawned.rigidbody2D.AddForce(new Vector2(for_x, 40));
				}
			}
			
			collider2D.enabled = false;
			Invoke("Des", 2f);
		}
	}
	
	//---------------------------------------------------------------------

	void Des()
	{
		Destroy(gameObject);
	}
}
