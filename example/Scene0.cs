// Scene 0 built in code as the scene would hold it. The art is missing: tiles and structure textures are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scene0
{
    // What the host reads and clicks: the player's UI and the pause menu's buttons.
    public static Canvas UICanvas;
    /// <summary>
    /// The texts are in the order gold, health, mana, oxygen, which is the order PrintScreen joins
    /// them with " | ".
    /// </summary>
    public static Text[] UITexts;
    public static ButtonScript PlayButton;
    public static ButtonScript QuitButton;

    public static void Build()
    {
        // Everything built under this inactive parent is inactive in the hierarchy. The engine
        // runs none of its scripts and tag searches skip it, so these objects serve only as
        // originals for Instantiate.
        GameObject Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);

        GameObject ExplosionParticles = Child("ExplosionParticles", Prefabs);
        ExplosionParticles.AddComponent<ExplosionParticlesScript>();

        // The grenade and the pickup have gravity scale 1 and fall. The projectile and the enemy
        // have 0 and keep their velocity. The last argument is the side of the square collider.
        GameObject Grenade = Body("Grenade", Prefabs, 1, 0.1f);
        Grenade.tag = "Explosive";
        Grenade.AddComponent<GrenadeScript>();

        GameObject Projectile = Body("Projectile", Prefabs, 0, 0.05f);
        Projectile.AddComponent<SimpleProjectileScript>();

        GameObject GoldPickup = Body("GoldPickup", Prefabs, 1, 0.2f);
        GoldPickup.tag = "Pickup";
        GoldPickup.AddComponent<PickupScript>();

        GameObject Enemy = Body("Enemy", Prefabs, 0, 0.2f);
        Enemy.tag = "Enemy";
        Enemy.AddComponent<SpriteRenderer>();
        EnemyScript EnemyScript = Enemy.AddComponent<EnemyScript>();
        // The enemy template is given two variant colours, a red and a green.
        EnemyScript.EnemyVariantColours = new List<Color32> { new Color32(200, 40, 40, 255), new Color32(40, 160, 40, 255) };
        EnemyScript.GoldPickupPrefab = GoldPickup;
        EnemyScript.GrenadePrefab = Grenade;
        EnemyScript.BulletPrefab = Projectile;
        // The enemy's health bar is a child of the enemy, so Instantiate copies it with the enemy.
        // The copied HealthbarScript's fields then point at the copy's own Front and Text
        // children.
        EnemyScript.Healthbar = Healthbar("Healthbar", Enemy, 100);
        Enemy.AddComponent<RagdollTimer>();

        // The player is made with no parent, so it is live from the first frame, unlike the
        // templates. It starts in cell (50, 52) with the camera over it at z −10.
        GameObject Player = Body("Player", null, 0, 0.5f);
        Player.tag = "Player";
        Player.transform.position = new Vector3(50.5f, 52.5f, 0);
        PlayerScript PlayerScript = Player.AddComponent<PlayerScript>();
        GameObject Canvas = Child("UICanvas", Player);
        UICanvas = Canvas.AddComponent<Canvas>();
        PlayerScript.UICanvas = Canvas;
        PlayerScript.GoldText = Child("GoldText", Canvas).AddComponent<Text>();
        PlayerScript.Healthbar = Healthbar("Healthbar", Canvas, 100);
        PlayerScript.ManaHealthbar = Healthbar("ManaHealthbar", Canvas, 100);
        PlayerScript.OxygenHealthbar = Healthbar("OxygenHealthbar", Canvas, 100);
        PlayerScript.HoverParticleObject = Child("HoverParticles", Player);
        // These four Text components are what Program prints above the map while the canvas has a
        // positive scale factor.
        UITexts = new Text[] { PlayerScript.GoldText, TextOf(PlayerScript.Healthbar), TextOf(PlayerScript.ManaHealthbar), TextOf(PlayerScript.OxygenHealthbar) };
        Player.AddComponent<RagdollTimer>().HasDespawnTimer = false;

        GameObject Gun = new GameObject("Gun");
        // The gun has a body but no collider. The engine moves it without tile checks and leaves
        // it out of the contact tests.
        Gun.AddComponent<Rigidbody2D>().gravityScale = 0;
        PlayerWeaponScript Weapon = Gun.AddComponent<PlayerWeaponScript>();
        Weapon.PlayerGameobject = Player;
        Weapon.GrenadePrefab = Grenade;
        Weapon.ProjectilePrefab = Projectile;

        GameObject MainCamera = new GameObject("Main Camera");
        MainCamera.tag = "MainCamera";
        MainCamera.transform.position = new Vector3(50.5f, 52.5f, -10);
        MainCamera.AddComponent<Camera>();
        MainCamera.AddComponent<CameraScript>().PlayerGameobject = Player;

        GameObject Manager = new GameObject("GameManager");
        Manager.tag = "GameManager";
        GameManager GameManager = Manager.AddComponent<GameManager>();
        // Of the three tilemaps, only TileMap gets a TilemapCollider2D, so only its tiles block
        // bodies. The back and front layers block nothing.
        GameManager.TileMapBackLayer = Child("TileMapBackLayer", null);
        GameManager.TileMap = Child("TileMap", null);
        GameManager.TileMapFrontLayer = Child("TileMapFrontLayer", null);
        GameManager.TileMapBackLayer.AddComponent<Tilemap>();
        GameManager.TileMap.AddComponent<Tilemap>();
        GameManager.TileMap.AddComponent<TilemapCollider2D>();
        GameManager.TileMapFrontLayer.AddComponent<Tilemap>();
        // There is one entry for each block type, 0 to 12, matching Program's BlockCharacters.
        // Entry 0 is null, so air places no tile, and Tilemap.SetTile with null clears the cell.
        GameManager.AllTileBases = new TileBase[13];
        GameManager.TexturePrefabColourCodes = new Color32[13];
        for (int i = 0; i < 13; i++)
        {
            GameManager.AllTileBases[i] = i == 0 ? null : new TileBase { name = "Block " + i };
            // Each type gets a different colour code because the red part steps by 19. For
            // example, i = 2 gives (38, 217, 14, 255), and i = 12 gives a red of 228, which still
            // fits in a byte.
            GameManager.TexturePrefabColourCodes[i] = new Color32((byte)(i * 19), (byte)(255 - i * 19), (byte)(i * 7), 255);
        }
        // The 47 textures are 8 by 8 and every pixel starts as Color32 (0, 0, 0, 0).
        GameManager.AllPrefabTextures = new Texture2D[47];
        for (int i = 0; i < 47; i++)
        {
            GameManager.AllPrefabTextures[i] = new Texture2D(8, 8);
        }
        GameManager.ExplosionParticlesPrefab = ExplosionParticles;
        GameManager.EnemyPrefab = Enemy;
        GameManager.EnemiesContainer = new GameObject("Enemies");
        GameManager.Player = Player;
        GameManager.MainCamera = MainCamera;
        GameManager.PauseMenuCanvas = Child("PauseMenuCanvas", null);
        GameManager.PauseMenuCanvas.AddComponent<Canvas>();
        // The pause menu starts hidden. Program.Click acts only while a button is active in the
        // hierarchy, so Play and Quit do nothing until the menu is shown.
        GameManager.PauseMenuCanvas.SetActive(false);
        PlayButton = Child("Play", GameManager.PauseMenuCanvas).AddComponent<ButtonScript>();
        QuitButton = Child("Quit", GameManager.PauseMenuCanvas).AddComponent<ButtonScript>();
        // Quit is given ButtonVariant 1, while Play keeps the default 0.
        QuitButton.ButtonVariant = 1;
    }

    static GameObject Child(string Name, GameObject Parent)
    {
        GameObject Child = new GameObject(Name);
        // With worldPositionStays false the local position stays zero, so a new child sits exactly
        // on its parent's position.
        Child.transform.SetParent(Parent == null ? null : Parent.transform, false);
        return Child;
    }

    static GameObject Body(string Name, GameObject Parent, float GravityScale, float Size)
    {
        GameObject Body = Child(Name, Parent);
        Rigidbody2D Rigidbody = Body.AddComponent<Rigidbody2D>();
        Rigidbody.gravityScale = GravityScale;
        Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        Body.AddComponent<BoxCollider2D>().size = new Vector2(Size, Size);
        return Body;
    }

    static GameObject Healthbar(string Name, GameObject Parent, float MaxHealth)
    {
        GameObject Bar = Child(Name, Parent);
        HealthbarScript Script = Bar.AddComponent<HealthbarScript>();
        // Every bar starts full, with Health equal to MaxHealth.
        Script.Health = Script.MaxHealth = MaxHealth;
        Script.HealthbarFront = Child("Front", Bar);
        Script.HealthbarFront.AddComponent<RawImage>();
        Script.HealthText = Child("Text", Bar).AddComponent<Text>();
        return Bar;
    }

    static Text TextOf(GameObject Healthbar)
    {
        return Healthbar.GetComponent<HealthbarScript>().HealthText;
    }
}
