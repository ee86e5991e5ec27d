// One test for each job of ../shared/JOBS.md, through scene 0 as the example builds it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Load has built the scene but not started its scripts, so pixel (1, 1) of every prefab
    /// texture is stamped with colour code 11 before the single frame that starts them. The grid is
    /// then checked in bands: edge columns and row 0 type 3, rows 51 up type 0, rows 43 to 50 type
    /// 2, and below row 35 nothing but types 0, 2, 4 and 6.
    /// </summary>
    [Fact]
    public void StartMakesTheWorldAndStampsTheTextures()
    {
        GameManager M = Play.Load();
        foreach (Texture2D T in M.AllPrefabTextures)
        {
            T.SetPixel(1, 1, M.TexturePrefabColourCodes[11]);
        }
        Play.Frames(1);
        int Gold = 0;
        SortedSet<int> CaveTypes = new SortedSet<int>();
        for (int x = 0; x < 100; x++)
        {
            for (int y = 0; y < 100; y++)
            {
                int Type = Play.BlockAt(x, y).GetBlockType();
                // Type 11 counts as gold wherever it lies, edges included; rows 35 to 42 are not
                // checked otherwise.
                if (Type == 11)
                {
                    Gold++;
                }
                else if (x == 0 || x == 99 || y == 0)
                {
                    Assert.Equal(3, Type);
                }
                else if (y > 50)
                {
                    Assert.Equal(0, Type);
                }
                else if (y > 42)
                {
                    Assert.Equal(2, Type);
                }
                else if (y < 35)
                {
                    CaveTypes.Add(Type);
                }
            }
        }
        // The gold total must fall between 80 and 400, and the back layer must hold a tile at (10,
        // 10), in the cave band, but none at (10, 60), in the open air.
        Assert.InRange(Gold, 80, 400);
        Assert.Equal(new SortedSet<int> { 0, 2, 4, 6 }, CaveTypes);
        Tilemap Back = M.TileMapBackLayer.GetComponent<Tilemap>();
        Assert.NotNull(Back.GetTile(new Vector3Int(10, 10, 0)));
        Assert.Null(Back.GetTile(new Vector3Int(10, 60, 0)));
    }

    /// <summary>
    /// Type 3 walls at (39, 51) and (42, 51), a type 3 roof over (40, 52) and (41, 52) and the type
    /// 2 ground of row 50 enclose lava at (40, 51) beside water at (41, 51). After 11 frames (0.22
    /// s at 0.02 s a frame) the lava must be type 3 and the water still type 4.
    /// </summary>
    [Fact]
    public void TheWorldTurnsLavaBesideWaterToRock()
    {
        Play.NewGame();
        Play.SetBlock(39, 51, 3);
        Play.SetBlock(40, 52, 3);
        Play.SetBlock(41, 52, 3);
        Play.SetBlock(42, 51, 3);
        Play.SetBlock(40, 51, 12);
        Play.SetBlock(41, 51, 4);
        Play.Frames(11);
        Assert.Equal(3, Play.BlockAt(40, 51).GetBlockType());
        Assert.Equal(4, Play.BlockAt(41, 51).GetBlockType());
    }

    [Fact]
    public void EnemiesAppearInAirBelowRow20NearThePlayer()
    {
        GameManager M = Play.NewGame();
        // Air from x 31 to 69 and y 1 to 23, walled by type 3 at x 30, x 70 and row 24, with the
        // player then put at (50.5, 1.3) just above row 0.
        for (int x = 30; x < 71; x++)
        {
            for (int y = 1; y < 25; y++)
            {
                Play.SetBlock(x, y, x == 30 || x == 70 || y == 24 ? 3 : 0);
            }
        }
        M.Player.transform.position = new Vector3(50.5f, 1.3f, 0);
        HashSet<GameObject> Seen = new HashSet<GameObject>();
        int Grenadiers = 0;
        // 1000 frames are 20 s; the enemy list may never pass 40, and each enemy is checked once,
        // on the frame it is first seen.
        for (int Frame = 0; Frame < 1000; Frame++)
        {
            Engine.RunFrame();
            Assert.True(M.AllEnemies.Count <= 40);
            foreach (GameObject Enemy in M.AllEnemies)
            {
                if (Enemy != null && Seen.Add(Enemy))
                {
                    Vector3 Position = Enemy.transform.position;
                    // Each new enemy must appear 7.9 to 15.1 units from the player, between rows 1
                    // and 19, in a type 0 cell; the int cast floors these positive coordinates to
                    // the cell.
                    Assert.InRange((Position - M.Player.transform.position).magnitude, 7.9f, 15.1f);
                    Assert.InRange(Position.y, 1, 19);
                    Assert.Equal(0, Play.BlockAt((int)Position.x, (int)Position.y).GetBlockType());
                    // The sum counts grenadiers only while variants are 0 or 1; at least one must
                    // appear and at most a third of all enemies seen.
                    Grenadiers += Enemy.GetComponent<EnemyScript>().EnemyVariant;
                }
            }
        }
        Assert.InRange(Seen.Count, 10, 200);
        Assert.InRange(Grenadiers, 1, Seen.Count / 3);
    }

    [Fact]
    public void PlayerWalksJumpsHoversAndRegainsManaOnTheGround()
    {
        GameManager M = Play.NewGame();
        Transform Player = M.Player.transform;
        HealthbarScript Mana = Play.Bar(M.Player.GetComponent<PlayerScript>().ManaHealthbar);
        Vector3 Start = Player.position;
        // Horizontal at 1 for 30 frames must carry the player more than half a unit right; Jump
        // held for 15 frames must lift it over 0.3.
        Input.SetAxis("Horizontal", 1);
        Play.Frames(30);
        Assert.True(Player.position.x > Start.x + 0.5f);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Jump", 1);
        Play.Frames(15);
        Assert.True(Player.position.y > Start.y + 0.3f);
        // One frame with Jump released, then 60 frames held, must raise the player over 1.5 above
        // the start and drain mana below 70.
        Input.SetAxis("Jump", 0);
        Play.Frames(1);
        Input.SetAxis("Jump", 1);
        Play.Frames(60);
        Assert.True(Player.position.y > Start.y + 1.5f);
        Assert.True(Mana.Health < 70);
        Input.SetAxis("Jump", 0);
        // With Jump released, mana must refill to 100 within 500 frames and the player stand
        // within 0.1 of its start height.
        Assert.True(Play.FramesUntil(() => Mana.Health == 100, 500));
        Assert.InRange(Player.position.y, Start.y - 0.1f, Start.y + 0.1f);
        HealthbarScript Health = Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar);
        Health.Health = 50;
        Time.FrameStep = 0.005f; // 200 frames a second: keys pressed on a frame where the logic waits still count
        // A pressed key is down on the next frame only, so of these 3 frames just the first sees F
        // and G; F must heal 50 to 60 and G must start the ragdoll timer.
        Input.PressKey(KeyCode.F);
        Input.PressKey(KeyCode.G);
        Play.Frames(3);
        Assert.Equal(60, Health.Health);
        Assert.True(M.Player.GetComponent<RagdollTimer>().HasEnabledRagdollTimer);
    }

    [Fact]
    public void GunAimsFiresAndThrowsTowardTheMouseAndDropsWithThePlayer()
    {
        GameManager M = Play.NewGame();
        // (700, 300) lies 5 units right of the camera at its height: (700 - 400) / 60 = 5 and (300
        // - 300) / 60 = 0. The gun must then sit 0.1 to 1 unit right of the player and within 0.1
        // of its height.
        Input.mousePosition = new Vector3(700, 300, 0);
        Play.Frames(2);
        PlayerWeaponScript Gun = Play.All<PlayerWeaponScript>()[0];
        Vector3 FromPlayer = Gun.transform.position - M.Player.transform.position;
        Assert.InRange(FromPlayer.x, 0.1f, 1);
        Assert.InRange(FromPlayer.y, -0.1f, 0.1f);
        // Button 0 must fire a PlayerProjectile moving right faster than 4.9, and button 1 an
        // object tagged Explosive faster than 4.5.
        Input.PressMouseButton(0);
        Play.Frames(2);
        Assert.True(GameObject.FindGameObjectWithTag("PlayerProjectile").GetComponent<Rigidbody2D>().velocity.x > 4.9f);
        Input.PressMouseButton(1);
        Play.Frames(2);
        Assert.True(GameObject.FindGameObjectWithTag("Explosive").GetComponent<Rigidbody2D>().velocity.x > 4.5f);
        // Counts are taken here so the next double click can be checked as exactly one more of
        // each.
        int Projectiles = GameObject.FindGameObjectsWithTag("PlayerProjectile").Length;
        int Grenades = GameObject.FindGameObjectsWithTag("Explosive").Length;
        Time.FrameStep = 0.005f; // 200 frames a second: a click on a frame where the logic waits still fires
        Input.PressMouseButton(0);
        Input.PressMouseButton(1);
        Play.Frames(3);
        Assert.Equal(Projectiles + 1, GameObject.FindGameObjectsWithTag("PlayerProjectile").Length);
        Assert.Equal(Grenades + 1, GameObject.FindGameObjectsWithTag("Explosive").Length);
        Time.FrameStep = 0.02f;
        // The object is kept because the weapon script must be gone after G while its object
        // stays, now with a BoxCollider2D and gravity scale 1.
        GameObject GunObject = Gun.gameObject;
        Input.PressKey(KeyCode.G);
        Play.Frames(3);
        Assert.True(Gun == null);
        Assert.True(GunObject.GetComponent<BoxCollider2D>());
        Assert.Equal(1, GunObject.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void ProjectilesHurtTheOtherSideAndSetTheirCellOnFire()
    {
        GameManager M = Play.NewGame();
        GameObject Bullet = M.EnemyPrefab.GetComponent<EnemyScript>().BulletPrefab;
        // The enemy and a bullet retagged PlayerProjectile share (53.5, 51.2), 3 units right of
        // the player; within 2 frames the enemy must be at 65 health and cell (53, 51) must not be
        // burning.
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 53.5f, 51.2f);
        Play.Spawn(Bullet, 53.5f, 51.2f).tag = "PlayerProjectile";
        GameObject Timed = Play.Spawn(Bullet, 45.5f, 50.5f);
        Play.Frames(2);
        Assert.Equal(65, Play.Bar(Enemy.GetComponent<EnemyScript>().Healthbar).Health);
        Assert.False(Play.BlockAt(53, 51).GetIsOnFire());
        // The second bullet, left with its prefab's tag in ground cell (45, 50), must be gone
        // within 101 frames (about 2 s) and leave that cell on fire and explosion particles
        // behind.
        Assert.True(Play.FramesUntil(() => Timed == null, 101));
        Assert.True(Play.BlockAt(45, 50).GetIsOnFire());
        Assert.NotEmpty(Play.All<ExplosionParticlesScript>());
        HealthbarScript PlayerHealth = Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar);
        // The player's health must then first drop within 100 frames, and by exactly 1.
        Assert.True(Play.FramesUntil(() => PlayerHealth.Health < 100, 100));
        Assert.Equal(99, PlayerHealth.Health);
    }

    [Fact]
    public void GrenadesShakeHurtByDistanceAndBreakSoftBlocks()
    {
        GameManager M = Play.NewGame();
        // The enemy stands 2 units left of the grenade, which lies 1 unit right of the player; the
        // enemy is not added to M.AllEnemies, and the test expects it unhurt while the player ends
        // at 89 to 91 with the camera shaking.
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 49.5f, 51.2f);
        GameObject Grenade = Play.Spawn(M.EnemyPrefab.GetComponent<EnemyScript>().GrenadePrefab, 51.5f, 51.2f);
        Play.SetBlock(52, 50, 3);
        Assert.True(Play.FramesUntil(() => Grenade == null, 60));
        Assert.True(M.MainCamera.GetComponent<CameraScript>().IsCameraShake);
        Assert.InRange(Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar).Health, 89, 91);
        Assert.Equal(100, Play.Bar(Enemy.GetComponent<EnemyScript>().Healthbar).Health);
        // Ground cells (51, 50) and (50, 50) must break to type 0, while the type 3 block put at
        // (52, 50) stays.
        Assert.Equal(0, Play.BlockAt(51, 50).GetBlockType());
        Assert.Equal(0, Play.BlockAt(50, 50).GetBlockType());
        Assert.Equal(3, Play.BlockAt(52, 50).GetBlockType());
        Assert.NotEmpty(Play.All<ExplosionParticlesScript>());
    }

    [Fact]
    public void EnemiesAreColouredWalkTowardThePlayerAndShoot()
    {
        GameManager M = Play.NewGame();
        // The enemy starts 4 units left of the player; it must take colour 0 of the prefab's
        // EnemyVariantColours, an EnemyProjectile must appear within 100 frames, and by then the
        // enemy must be past x 47.
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 46.5f, 51.2f);
        Play.Frames(2);
        Assert.Equal(M.EnemyPrefab.GetComponent<EnemyScript>().EnemyVariantColours[0], Enemy.GetComponent<SpriteRenderer>().color);
        Assert.True(Play.FramesUntil(() => GameObject.FindGameObjectWithTag("EnemyProjectile") != null, 100));
        Assert.True(Enemy.transform.position.x > 47);
    }

    [Fact]
    public void GoldPickupsPayThePlayerAndGoAfter40Seconds()
    {
        GameManager M = Play.NewGame();
        GameObject Pickup = M.EnemyPrefab.GetComponent<EnemyScript>().GoldPickupPrefab;
        // One pickup overlaps the player and one lies 10 units left; the touching one must pay 20
        // gold and be gone within 2 frames.
        GameObject Touching = Play.Spawn(Pickup, 50.5f, 51.3f);
        GameObject Away = Play.Spawn(Pickup, 40.5f, 51.3f);
        Play.Frames(2);
        Assert.Equal(20, M.Player.GetComponent<PlayerScript>().Gold);
        Assert.True(Touching == null);
        // The far pickup must still exist 1952 frames after spawning (39.04 s) and be gone after
        // 2012 (40.24 s).
        Play.Frames(1950);
        Assert.True(Away != null);
        Play.Frames(60);
        Assert.True(Away == null);
    }

    [Fact]
    public void HealthbarsShowScaleAndClampHealth()
    {
        GameManager M = Play.NewGame();
        HealthbarScript Health = Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar);
        // Each value is read after one frame: 150 must show as 100, 25 must scale the front bar to
        // 0.25, and -5 must show as 0.
        Health.Health = 150;
        Play.Frames(1);
        Assert.Equal("100 / 100", Health.HealthText.text);
        Health.Health = 25;
        Play.Frames(1);
        Assert.Equal(0.25f, Health.HealthbarFront.transform.localScale.x);
        Health.Health = -5;
        Play.Frames(1);
        Assert.Equal("0 / 100", Health.HealthText.text);
    }

    [Fact]
    public void CameraLeansTowardTheMouseFollowsTheRagdollAndRestarts()
    {
        GameManager M = Play.NewGame();
        Transform Camera = M.MainCamera.transform;
        // The mouse lies 5 units right of the camera, which must settle 0.45 to 0.55 right of the
        // player within 5 frames; after G its x must equal the player's exactly.
        Input.mousePosition = new Vector3(700, 300, 0);
        Play.Frames(5);
        Assert.InRange(Camera.position.x - M.Player.transform.position.x, 0.45f, 0.55f);
        Input.PressKey(KeyCode.G);
        Play.Frames(5);
        Assert.Equal(M.Player.transform.position.x, Camera.position.x);
        // The scene is rebuilt at the end of the frame, so the old manager must read as null and a
        // new one be found by its tag.
        Input.PressKey(KeyCode.R);
        Play.Frames(2);
        Assert.True(M == null);
        Assert.NotNull(Play.Manager());
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuPlaysAndQuits()
    {
        GameManager M = Play.NewGame();
        // Escape must set time scale 0 with the pause menu up; frames still run at scale 0, where
        // only deltaTime becomes 0, so the second Escape is read and must restore 1 with the menu
        // down.
        Input.PressKey(KeyCode.Escape);
        Play.Frames(2);
        Assert.Equal(0, Time.timeScale);
        Assert.True(M.PauseMenuCanvas.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Play.Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.False(M.PauseMenuCanvas.activeSelf);
        // After G the pause menu must show while time keeps running; Play must reload the scene
        // and Quit must set Application.HasQuit.
        Input.PressKey(KeyCode.G);
        Play.Frames(3);
        Assert.True(M.PauseMenuCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Scene0.PlayButton.OnButtonClicked();
        Play.Frames(1);
        Assert.True(M == null);
        Scene0.QuitButton.OnButtonClicked();
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void RagdollsFallAndGoAfter20SecondsWhereTheyHaveADespawnTimer()
    {
        GameManager M = Play.NewGame();
        // The enemy spawns in the air at (44.5, 55); with health 0 and G pressed it must lose all
        // constraints, land with y between 51 and 51.5, and be gone 1065 frames (21.3 s) after
        // spawning, while the player's object remains.
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 44.5f, 55);
        Play.Frames(2);
        Play.Bar(Enemy.GetComponent<EnemyScript>().Healthbar).Health = 0;
        Input.PressKey(KeyCode.G);
        Play.Frames(3);
        Assert.Equal(RigidbodyConstraints2D.None, Enemy.GetComponent<Rigidbody2D>().constraints);
        Play.Frames(60);
        Assert.InRange(Enemy.transform.position.y, 51, 51.5f);
        Play.Frames(1000);
        Assert.True(Enemy == null);
        Assert.True(M.Player != null);
    }

    [Fact]
    public void ExplosionParticlesGoWhenTheirTimerRunsOut()
    {
        GameManager M = Play.NewGame();
        M.SpawnExplosionParticles(0.4f, new Vector3(45, 55, 0));
        // 19 frames are 0.38 s, under the 0.4 s given, so one particle object must remain; after
        // 22 frames (0.44 s) none may.
        Play.Frames(19);
        Assert.Single(Play.All<ExplosionParticlesScript>());
        Play.Frames(3);
        Assert.Empty(Play.All<ExplosionParticlesScript>());
    }
}
