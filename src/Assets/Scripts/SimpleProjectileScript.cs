using UnityEngine;

public class SimpleProjectileScript : MonoBehaviour
{
    private float DestroyTimer=2f;
    private GameObject GameManager;

    public float ProjectileDamage=35f;

    // Start is called before the first frame update
    void Start()
    {
        // DestroyThis depends on this lookup, so a scene with no object tagged "GameManager"
        // throws there on the first hit or timeout.
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    void DestroyThis()
    {
        Vector3Int CellPosition=GameManager.GetComponent<GameManager>().TileMap.GetComponent<UnityEngine.Tilemaps.Tilemap>().WorldToCell(transform.position); //Get Projectile's position on the tilemap
        // This check must run before indexing BlockArrays, since a cell outside the map would
        // throw.
        if (CellPosition.x>0 && CellPosition.x<GameManager.GetComponent<GameManager>().Width && CellPosition.y>0 && CellPosition.y<GameManager.GetComponent<GameManager>().Height) //Check that the cell is inside the map
        {
            GameManager.GetComponent<GameManager>().BlockArrays[CellPosition.x].Blocks[CellPosition.y].SetIsOnFire(true); //Set the block on fire to make the 'Fire Projectile'
            // Runs after SetIsOnFire so the redrawn tile shows the fire.
            GameManager.GetComponent<GameManager>().UpdateTile(GameManager.GetComponent<GameManager>().BlockArrays,CellPosition.x,CellPosition.y);
        }

        GameManager.GetComponent<GameManager>().SpawnExplosionParticles(0.5f, transform.position);
            
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        DestroyTimer-=Time.deltaTime;
        // Even without a hit, the projectile bursts and ignites its cell after 2 seconds.
        if(DestroyTimer<=0) //Destroy timer to limit usage
        {
            DestroyThis();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The projectile's own tag decides whom it can hurt.
        if (tag=="PlayerProjectile" && collision.gameObject.tag=="Enemy" && collision.gameObject.GetComponent<EnemyScript>())
        {
            collision.gameObject.GetComponent<EnemyScript>().DamageEnemy(ProjectileDamage);
        }
        if (tag=="EnemyProjectile" && collision.gameObject.tag=="Player" && collision.gameObject.GetComponent<PlayerScript>())
        {
            collision.gameObject.GetComponent<PlayerScript>().DamagePlayer(ProjectileDamage);
        }
        // Any collision ends the projectile, even one that dealt no damage.
        DestroyThis();
    }
}
