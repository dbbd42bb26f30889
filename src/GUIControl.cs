/*
 * Turns screen touches into player input each frame: Update hit-tests every touch against the
 * button textures, recording a held direction and latching action flags. Callers read the
 * direction with Horizontal and consume each action through its getter, which returns the flag and
 * clears it, so one press is reported to one reader. Two methods fire animator triggers.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour
{
    public GUITexture GUILeft;
    public GUITexture GUIRight;
    public GUITexture GUIJump;
    public GUITexture GUIFire;
    public GUITexture GUIGrenade;
    public GUITexture GUIMine;
	public GUITexture GUIBombs;
	
	private bool controlActive;
    private int horizontal;
    private bool jump;
    private bool fire;
    [HideInInspector]
    public bool continuousFire;
	private bool grenade;
	private bool mine;
	private bool bombs;
	
	private Animator anim;


    // Use this for initialization
    void Awake ()
    {
        controlActive = true;
		anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        Touch[] touches = Input.touches;

        //reset the variables
        horizontal = 0;

        // Only horizontal is reset each frame; the action flags stay set until their getter reads
        // them.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            // Left wins over right for one touch; across several touches, the last touch on either
            // button sets the direction.
            if (GUILeft.guiTexture.HitTest(touches[i].position))
            {
                horizontal = -1;
            }
            else if (GUIRight.guiTexture.HitTest(touches[i].position))
            {
                horizontal = 1;
            }
            
            // Jump, grenade, mine and bombs latch only on TouchPhase.Began, so holding a finger
            // does not repeat them.
            if (GUIJump.guiTexture.HitTest(touches[i].position) && (touches[i].phase == TouchPhase.Began))
            {
                jump = true;
            }

            if (GUIFire.guiTexture.HitTest(touches[i].position))
            {
                // With continuousFire on, a held touch re-latches fire every frame; otherwise only
                // on the touch's first frame.
                if (continuousFire)
                {
                    fire = true;
                } else if (touches[i].phase == TouchPhase.Began)
                {
                    fire = true;
                }
            }
			
			if (GUIGrenade.guiTexture.HitTest(touches[i].position) && (touches[i].phase == TouchPhase.Began))
			{
				grenade = true;
			}
			
			if (GUIMine.guiTexture.HitTest(touches[i].position) && (touches[i].phase == TouchPhase.Began))
			{
				mine = true;
			}
			
			if (GUIBombs.guiTexture.HitTest(touches[i].position) && (touches[i].phase == TouchPhase.Began))
			{
				bombs = true;
			}
        }
	}

    public int Horizontal()
    {
        return horizontal;
    }

    public bool Jump()
    {
        // Read-and-clear: a second call before the next press returns false.
        bool jumpCopy = jump;
        jump = false;
        return jumpCopy;
    }

    public bool Fire()
    {
        bool fireCopy = fire;
        fire = false;
        return fireCopy;
    }
	
	public bool Grenade()
	{
		bool grenadeCopy = grenade;
		grenade = false;
		return grenadeCopy;
	}
	
	public bool Mine()
	{
		bool mineCopy = mine;
		mine = false;
		return mineCopy;
	}
	
	public bool Bombs()
	{
		bool bombsCopy = bombs;
		bombs = false;
		return bombsCopy;
	}
	
	public bool GUIActive() 
	{
		return controlActive;
	}
	
	public void ModeSubtleOn()
	{
		anim.SetTrigger("SubtleOn");
	}
	
	public void ModeSubtleOff()
	{
		anim.SetTrigger("SubtleOff");
	}
}
