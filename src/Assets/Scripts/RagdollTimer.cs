/*
 * Turns an object into a ragdoll once EnableRagdollTimer is called, then, about every 0.01
 * seconds, counts down its despawn and pushes it upward while in liquid. PlayerWeaponScript reads
 * HasEnabledRagdollTimer to drop its gun at the same moment.
 */
using UnityEngine;

public class RagdollTimer : MonoBehaviour
{
    private float DespawnTimer = 20f;
    private float RagdollLogicTimer = 0.01f;

    public bool HasEnabledRagdollTimer = false;
    public bool HasDespawnTimer=true;
    private GameObject GameManager;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void EnableRagdollTimer()
    {
        GetComponent<Rigidbody2D>().mass=0.4f;
        HasEnabledRagdollTimer=true;
        // Clearing all constraints lets the body rotate and fall freely under gravity.
        GetComponent<Rigidbody2D>().constraints=RigidbodyConstraints2D.None;
        GetComponent<Rigidbody2D>().gravityScale=1f;
    }

    void RagdollLogic()
    {
        if (HasEnabledRagdollTimer)
        {
            if (HasDespawnTimer)
            {
                DespawnTimer-=Time.deltaTime; //Die eventually
                // Starting from 20, the object is destroyed once the subtracted deltas add up to
                // 20.
                if (DespawnTimer<=0)
                {
                    Destroy(gameObject);
                }
            }
            if (GameManager.GetComponent<GameManager>().IsInLiquid(transform.position,4) || GameManager.GetComponent<GameManager>().IsInLiquid(transform.position,12)) //Swim upwards
            {
                // Force is added only below 1 unit per second upward, which caps the rise speed.
                if (GetComponent<Rigidbody2D>().velocity.y<1f)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0,14f));
                    GetComponent<Rigidbody2D>().angularDrag=1f;
                }
                
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up here so it is set before the first RagdollLogic call.
        if (GameManager==null)
        {
            GameManager=GameObject.FindGameObjectWithTag("GameManager");
        }
        RagdollLogicTimer-=Time.deltaTime;
        if (RagdollLogicTimer<=0)
        {
            RagdollLogicTimer=0.01f;
            RagdollLogic();
        }
    }
}
