/*
 * Gold pickup that removes itself after PickupTimeout seconds, or when the object tagged Player
 * touches it, adding GoldValue to that player's Gold.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour
{
    public int PickupType;
    public int GoldValue = 20;

    public float PickupTimeout = 40;

    private GameObject Player;
    private void Start()
    {

    }
    float pickuplogictimer = 0.01f;
    void PickupLogic()
    {
        // This runs at most once per frame, and each run subtracts that frame's delta, so the
        // countdown tracks real scaled time.
        PickupTimeout -= Time.deltaTime;
        if (PickupTimeout <= 0)
        {
            DestroyThisPickup();
        }
    }
    void DestroyThisPickup()
    {
        Destroy(gameObject);
    }
    private void Update()
    {
        // Looked up each frame until found; the collision handler uses this cached reference
        // rather than collision.gameObject.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }

        pickuplogictimer -= Time.deltaTime;
        if (pickuplogictimer <= 0)
        {
            pickuplogictimer = 0.01f;
            PickupLogic();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Player.GetComponent<PlayerScript>().Gold += GoldValue;

            DestroyThisPickup();
        }
    }
}
