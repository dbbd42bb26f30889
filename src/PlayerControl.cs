/*
 * Moves the player from either on-screen controls or standard input. Update detects ground contact
 * and latches jump requests, and FixedUpdate applies horizontal force, caps speed, flips the
 * sprite and performs a latched jump. The weapons read facingRight to aim their shots. maxSpeed is
 * scaled by the PowerUp speedFactor and lowered by ScraftStart.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    public float moveForce=365f;
    public float maxSpeed=5f;
    public float jumpForce=1000f;
    [HideInInspector]
    public bool facingRight = true;
    [HideInInspector]
    public bool jump = false;
    [HideInInspector]
    public GUIControl control; 
    

    public AudioClip[] jumpClips;

    private Transform groundCheckA;
    private Transform groundCheckB;
    private bool grounded=false;
    private Animator anim;
    private PowerUp powerUp;

    void Awake () 
    {
        control = GameObject.FindGameObjectWithTag("GUI").GetComponent<GUIControl>();
        groundCheckA = transform.Find("groundCheckA");
        groundCheckB = transform.Find("groundCheckB");
        anim = GetComponent<Animator>();
        powerUp = GetComponent<PowerUp>();
	}
    
    void Update () 
    {
        // The player counts as grounded when either line cast from its position to a ground-check
        // child hits the Ground layer.
        grounded = Physics2D.Linecast(transform.position, groundCheckA.position, 1<<LayerMask.NameToLayer("Ground")) 
            || Physics2D.Linecast(transform.position, groundCheckB.position, 1<<LayerMask.NameToLayer("Ground"));
        
        if (control.GUIActive()) {
            if (control.Jump() && grounded)
                jump = true;
        } else {
            // Button presses are read each frame and latched here, then applied and cleared in
            // FixedUpdate.
            if (Input.GetButtonDown("Jump") && grounded)
                jump = true;
        }

    }

    void FixedUpdate ()
    {
        float h;

        if (control.GUIActive()){
            h = control.Horizontal();
        }else{
            h = Input.GetAxis("Horizontal");
        }

        anim.SetFloat("Speed", Mathf.Abs(h));

        // Force is added only while speed along the input direction is under maxSpeed times
        // speedFactor. Input against the motion always applies.
        if (h * rigidbody2D.velocity.x < maxSpeed * powerUp.speedFactor)
            rigidbody2D.AddForce(Vector2.right * h * moveForce);

        // Example: maxSpeed 5 and speedFactor 1.5 cap horizontal speed at 7.5, so a velocity of -8
        // becomes -7.5 and vertical speed is kept.
        if (Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed * powerUp.speedFactor)
            rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed * powerUp.speedFactor, rigidbody2D.velocity.y);

        if (h > 0 && !facingRight)
            Flip ();
        else if (h < 0 && facingRight)
            Flip ();
        
        if (jump){
            anim.SetTrigger("Jump");
            // jumpClips needs at least one clip; the upper bound of Range is exclusive, so every
            // index it returns is valid.
            int jumpIndex = Random.Range(0, jumpClips.Length);
            AudioSource.PlayClipAtPoint(jumpClips[jumpIndex], transform.position);
            rigidbody2D.AddForce(new Vector2(0, jumpForce));
            jump = false;
        }
    }

    void Flip ()
    {
        facingRight = !facingRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    public void ScraftStart(){
        anim.SetTrigger("ScraftStart");
        // ScraftStart and ScraftEnd must be called in pairs, since each one shifts maxSpeed by a
        // fixed 2.
        maxSpeed-=2.0f;
    }
    public void ScraftEnd(){
        anim.SetTrigger("ScraftEnd");
        maxSpeed+=2.0f;
    }
}
