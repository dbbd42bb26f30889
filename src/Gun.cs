/*
 * Drives one player weapon: it loads a magazine from a reserve, fires one or more projectiles per
 * trigger pull and reloads on a timer when the magazine empties. Awake applies the upgrade tables
 * and links the root's PlayerControl, PowerUp and Animator, plus the GUI magazine and gun-change
 * entries named with this ID. Update runs only while the gun is activated and either ticks the
 * reload timer or checks fire input. Fire spawns projectiles and spends a round; Reload moves
 * rounds from ammunition into bulletNumber. An ammunition of -1 means an unlimited reserve.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

    public int ID;
    public Rigidbody2D bullet;
    public int numberBullets=1;
    public float minSpeed;
    public float maxSpeed=20f;
    public float constantAngle;
    public float dispersionPos;
    public float dispersionAng;
    public float rotation;
    public float delayFire;
    public float breakFire;
    public bool continuousFire;

    public int ammunition = -1;
    public int[] ammunitionMaxLevel;
    public int ammunitionMax=100;
    public int capacity;
    public int[] capacityLevel;
    public float[] reloadTimeLevel;
    public float reloadTime=2f;
    public AudioClip reloadClips;
    public AudioClip[] reloadClipsLevel;

    public AudioClip shotClips;
    public AudioClip shotPowerClips;
    public float powerForce=0.7f;

    private bool readyFire=true;
    private bool activate=false;
    private PlayerControl playerControl;
    private PowerUp powerUp;
    private GameControl gameControl;
    private Animator anim;
    private int bulletNumber;
    private float reloadProgress;
    private bool reloadCount=false;
    private GUIMagazine magazine;
    private GUIChangeGun changeGun;

    void Awake () {
        anim = transform.root.gameObject.GetComponent<Animator>();
        playerControl = transform.root.GetComponent<PlayerControl>();
        powerUp = transform.root.GetComponent<PowerUp>();
        magazine = GameObject.Find("magazine_"+ID).GetComponent<GUIMagazine>();
        changeGun = GameObject.Find("changeGun_"+ID).GetComponent<GUIChangeGun>();
        reloadProgress = reloadTime;

        GameObject objGameControl = GameObject.FindWithTag("GameControl");
        if (objGameControl != null){ gameControl = objGameControl.GetComponent<GameControl>(); }

        if (gameControl != null){
            int gunLevel = gameControl.GunLevel(ID);
            if (gunLevel > 0){
                // Each table adds or subtracts its entry for the gun level, falling back to the
                // last entry once the level passes the table's end. The reload clip is picked
                // alongside the reload time.
                if (ammunitionMaxLevel.Length >= gunLevel){ 
                    ammunitionMax += ammunitionMaxLevel[gunLevel-1]; 
                }else if (ammunitionMaxLevel.Length > 0){ 
                    ammunitionMax += ammunitionMaxLevel[ammunitionMaxLevel.Length-1]; 
                }

                if (capacityLevel.Length >= gunLevel){ 
                    capacity += capacityLevel[gunLevel-1]; 
                }else if (capacityLevel.Length > 0){ 
                    capacity += capacityLevel[capacityLevel.Length-1]; 
                }

                if (reloadTimeLevel.Length >= gunLevel){ 
                    reloadTime -= reloadTimeLevel[gunLevel-1];                    
                    reloadClips = reloadClipsLevel[gunLevel-1];
                }else if (reloadTimeLevel.Length > 0){ 
                    reloadTime -= reloadTimeLevel[reloadTimeLevel.Length-1];
                    reloadClips = reloadClipsLevel[reloadClipsLevel.Length-1]; 
                }
            }
        }
        // The AudioSource holds the reload sound, which Fire and AddAmount play when a reload
        // starts.
        audio.clip = reloadClips;
        if (ammunition > ammunitionMax)
            ammunition = ammunitionMax;
	}

    void Update () {
        if (!activate)
            return;

        // Out of ammunition
        if (ammunition == 0 && bulletNumber == 0){
            // control.Fire() is still called while the gun is empty or reloading, but its result
            // is not used, so no shot happens.
            playerControl.control.Fire();
            return;
        }

        // Reloading
        if (reloadCount){
            reloadProgress -= Time.deltaTime;
            // When the timer runs out, the magazine is refilled, its GUI icons are added and the
            // timer resets to the upgraded reloadTime.
            if (reloadProgress <= 0){
				Reload(true);
                reloadProgress = reloadTime;
                reloadCount = false;
            }
            playerControl.control.Fire();
        }
        // Firing
        else{
            bool fire = playerControl.control.Fire();
            // A shot needs readyFire, plus either the on-screen fire control or, when that GUI is
            // not active, a press of the Fire button.
            if ((fire && readyFire) || (readyFire && !playerControl.control.GUIActive() && Input.GetButtonDown("Fire"))) {
                anim.SetTrigger("GunFire_" + ID);
  
                // breakFire is the cooldown between shots, scaled by the power-up's
                // breakFireFactor and ended by IsReadyFire.
                if (breakFire > 0){
                    readyFire = false;
                    Invoke("IsReadyFire", breakFire * powerUp.breakFireFactor);
                }
                
                // A positive delayFire spawns the projectiles that many seconds after the
                // animation trigger.
                if (delayFire > 0)
                    Invoke("Fire", delayFire);
                else
                    Fire ();
            }
        }

    }

    private void Fire(){
        if (powerUp.bulletFactor > 1)
            AudioSource.PlayClipAtPoint(shotPowerClips, transform.position);
        else
            AudioSource.PlayClipAtPoint(shotClips, transform.position);

        for (int i=0; i<numberBullets; i++)
        {
            Rigidbody2D bulletClone;
            float speed = maxSpeed;
            float angle = constantAngle;

            // With minSpeed at 0, every projectile gets exactly maxSpeed; otherwise each one gets
            // a random speed between the two.
            if (minSpeed > 0)
                speed = Random.Range(minSpeed, maxSpeed);

            // The spread is split into equal sectors, one per projectile, with a random value
            // inside each, and the result is used as vertical velocity. Example: dispersionAng 6
            // with 3 projectiles gives sectors of 2, so projectile 1 gets -3 + 2 + [0, 2), from -1
            // to 1.
            if (dispersionAng > 0)
                angle = -dispersionAng/2 + (dispersionAng/numberBullets)*i + Random.Range(0,dispersionAng/numberBullets);

			if (playerControl.facingRight){
	            bulletClone = Instantiate(bullet, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,0))) as Rigidbody2D;
	            bulletClone.velocity = new Vector2(speed, angle);
				bulletClone.AddTorque(rotation);
			}else{
	            bulletClone = Instantiate(bullet, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(new Vector3(0,0,180))) as Rigidbody2D;
	            bulletClone.velocity = new Vector2(-speed, angle);
				bulletClone.AddTorque(-rotation);
			}



            // dispersionPos shifts each projectile vertically by up to half its value in either
            // direction.
            if (dispersionPos > 0){
                float addPosition = Random.Range(-dispersionPos/2, dispersionPos/2);
                Vector3 pos = bulletClone.transform.position;
                bulletClone.transform.position = new Vector3(pos.x, pos.y+addPosition, pos.z);
            }

            Bullet bScript = bulletClone.GetComponent<Bullet>();
            // Damage scales with bulletFactor, while knockback forces and inertiaTime scale by
            // bulletFactor times powerForce, for example 2 × 0.7 = 1.4.
            bScript.damage *= powerUp.bulletFactor;
            float powerFactor = powerUp.bulletFactor * powerForce;
            bScript.force_x *= powerFactor;
            bScript.force_y *= powerFactor;
            bScript.forceD_x *= powerFactor;
            bScript.forceD_y *= powerFactor;
            bScript.inertiaTime *= powerFactor;
        }
        // One round is spent per trigger pull, however many projectiles were spawned.
        bulletNumber--;
        magazine.TakeAmount(1);
        changeGun.TakeAmount(1);
        // An emptied magazine with reserve left, counting an unlimited -1 reserve, starts the
        // reload timer and its sound.
        if (bulletNumber == 0 && ammunition != 0){
            reloadCount = true;
            audio.Play();
        }
    }

    private void Reload(bool updateMag){
        // Example: capacity 30 and ammunition 12 give bulletNumber 12 and ammunition 0. An
        // unlimited reserve always fills to capacity and is not reduced. bulletNumber is
        // overwritten, not added to.
        if (ammunition >= capacity || ammunition == -1){
            bulletNumber = capacity;
        }else{
            bulletNumber = ammunition;
        }

        if (ammunition > -1)
            ammunition -= bulletNumber;
        if (updateMag)
            magazine.AddAmount(bulletNumber);
    }

    public bool isReload(){
        return reloadCount;
    }

    public void Activation(bool updateMag){
        activate = true;
        // Only an empty magazine is loaded, so a gun switched back in keeps its partly used
        // magazine.
        if (bulletNumber == 0)
            Reload(updateMag);
        playerControl.control.continuousFire = continuousFire;
    }
    public void Deactivation(){
        activate = false;
    }

    /// <summary>
    /// Reserve plus loaded rounds never exceed ammunitionMax. For example, max 100 with 20 loaded:
    /// 90+10 becomes 80. An active gun with an empty magazine starts a reload.
    /// </summary>
    public void AddAmount(int number){
        ammunition += number;
        if (ammunition + bulletNumber > ammunitionMax)
            ammunition = ammunitionMax - bulletNumber;
        changeGun.AddAmount(ammunition + bulletNumber);
        // The reloadCount check keeps a pickup during a reload from restarting the reload sound.
        if (activate && bulletNumber == 0 && !reloadCount){
            reloadCount = true;
            audio.Play();
        }
    }

    void IsReadyFire(){
        readyFire = true;
    }
}
