/*
 * Counts down one second from spawn, then applies the explosion through the GameManager in a
 * single frame: camera shake, player and enemy damage, tile destruction at hardness 1, and a
 * 0.4-second particle burst. It then destroys itself.
 */
using UnityEngine;

public class GrenadeScript : MonoBehaviour
{
    private float BombTimer = 1;
    private GameObject GameManager;
    private void Start()
    {
        // Found once by tag; Update depends on that object existing when the timer runs out.
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
    }
    private void Update()
    {
        BombTimer -= Time.deltaTime;
        if (BombTimer <= 0)
        {
            
            GameManager.GetComponent<GameManager>().ExplosionShake(new Vector2(transform.position.x, transform.position.y), 0.5f);
            GameManager.GetComponent<GameManager>().ExplosionDamagePlayer(new Vector2(transform.position.x, transform.position.y));
            GameManager.GetComponent<GameManager>().ExplosionDamageEnemies(new Vector2(transform.position.x, transform.position.y));
            GameManager.GetComponent<GameManager>().TryDestroyClosestTiles(transform.position, 1);
            GameManager.GetComponent<GameManager>().SpawnExplosionParticles(0.4f, transform.position);
            Destroy(gameObject);
        }
    }
}
