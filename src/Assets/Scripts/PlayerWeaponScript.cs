using UnityEngine;

public class PlayerWeaponScript : MonoBehaviour
{
    /// <summary>
    /// The weapon logic runs on this 0.01 s countdown rather than every frame.
    /// </summary>
    private float WeaponLogicTimer = 0.01f;
    private bool IsFireClicked = false; //Clicks are kept until the weapon logic runs
    private bool IsThrowClicked = false;

    public GameObject PlayerGameobject;
    public GameObject GrenadePrefab;
    public GameObject ProjectilePrefab;

    // Start is called before the first frame update
    void Start()
    {
    }

    void DoRagdollProcedure()
    {
        // The gun becomes a loose body: it gets a collider to land with, gravity, and the player's
        // speed.
        gameObject.AddComponent<BoxCollider2D>();
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        GetComponent<Rigidbody2D>().velocity = PlayerGameobject.GetComponent<Rigidbody2D>().velocity;
        // Only this script is removed; the gun object stays in the scene.
        Destroy(this);
    }

    void WeaponLogic()
    {
        Vector3 MousePosition = Input.mousePosition; //Get position of mouse pixels
        MousePosition.z = Camera.main.nearClipPlane; //Set position's Z, to the near clip plane of main camera
        Vector3 ObjectPos = Camera.main.ScreenToWorldPoint(MousePosition); //Turn pixel position to world position

        // Zeroing z keeps the aim and the distances in the 2D plane.
        ObjectPos=new Vector3(ObjectPos.x,ObjectPos.y,0); //Recreate the vector and make it 0 on the Z axis

        Vector3 ObjectPosRelativeToCursor = transform.position-ObjectPos; //Get the current object's position relative to the mouse world position

        // Up points from the cursor to the gun, so the barrel is -up; shots spawn and fly along
        // -up.
        transform.up = ObjectPosRelativeToCursor.normalized; //Look at the cursor

        Vector3 TransformPosRelativeToCursor = (PlayerGameobject.transform.position-ObjectPos); //Get the transform position relative to the cursor
        // This is player + (cursor - player) * 0.05: a cursor 6 units to the right puts the gun
        // 0.3 to the right.
        Vector3 GunPosition = PlayerGameobject.transform.position+(TransformPosRelativeToCursor.normalized*(-0.4f*(TransformPosRelativeToCursor.magnitude/8f)));
        
        transform.position=GunPosition; //Position the gun

        if (IsFireClicked) //Fire weapon
        {
            IsFireClicked=false;
            Vector3 ProjectileSpawnPosition = transform.position-(transform.up*0.4f);
            GameObject Projectile = Instantiate(ProjectilePrefab,ProjectileSpawnPosition,Quaternion.identity,null); //Spawn the projectile prefab
            // The tag tells which side the projectile is on.
            Projectile.tag="PlayerProjectile";
            Projectile.transform.up=transform.up; //Aim projectile
            Projectile.GetComponent<Rigidbody2D>().velocity=-(transform.up*5f); //Give it speed
        }

        if (IsThrowClicked) //Throw grenade
        {
            IsThrowClicked=false;
            Vector3 GrenadeSpawnPosition = transform.position-(transform.up*0.5f);
            GameObject Grenade = Instantiate(GrenadePrefab,GrenadeSpawnPosition,Quaternion.identity,null); //Spawn the grenade prefab
            Grenade.transform.up=transform.up; //Aim grenade
            Grenade.GetComponent<Rigidbody2D>().velocity=-(transform.up*5f); //Give it speed
        }

        // The player must have a RagdollTimer. This script destroys itself here, so the procedure
        // runs once.
        RagdollTimer PlayerRagdollTimer = PlayerGameobject.GetComponent<RagdollTimer>(); //Do ragdoll procedure, when the ragdoll starts
        if (PlayerRagdollTimer.HasEnabledRagdollTimer)
        {
            DoRagdollProcedure();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, deltaTime is 0, so the timer below stops too.
        if (Time.timeScale>0) //Not the clicks made while paused
        {
            // Button-down holds for one frame only; the OR keeps it until the logic runs.
            IsFireClicked=IsFireClicked||Input.GetMouseButtonDown(0);
            IsThrowClicked=IsThrowClicked||Input.GetMouseButtonDown(1);
        }

        WeaponLogicTimer-=Time.deltaTime;
        if (WeaponLogicTimer<=0)
        {
            // The countdown resets rather than carrying over, so on frames shorter than 0.01 s the
            // logic skips frames.
            WeaponLogicTimer=0.01f;
            WeaponLogic();
        }
    }
}
