// The rules that the jobs rest on, related cases grouped.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void SetBlockTypeGivesEachTypeItsHardnessAndFlammabilityAndPutsFireOut()
    {
        // Hardness indexed by type 0 to 12; only types 2, 6 and 9 are expected flammable.
        float[] Hardness = { 0, 0, 1, 4, 100, 1, 2, 0, 0, 1, 0, 3, 1 };
        for (int Type = 0; Type < 13; Type++)
        {
            Block B = new Block();
            // Fire is lit before the type is set so that SetBlockType must be what puts it out.
            B.SetIsOnFire(true);
            B.SetBlockType(Type);
            Assert.Equal(Hardness[Type], B.GetBlockHardness());
            Assert.Equal(Type == 2 || Type == 6 || Type == 9, B.GetIsFlammable());
            Assert.False(B.GetIsOnFire());
        }
    }

    [Fact]
    public void LiquidsFallIntoAir()
    {
        Play.NewGame();
        // Water and lava start in the air above the ground row 50; both cells must empty within
        // 500 frames and row 51, just above the ground, must then hold both within 1500 more.
        Play.SetBlock(42, 56, 4);
        Play.SetBlock(58, 56, 12);
        Assert.True(Play.FramesUntil(() => Play.BlockAt(42, 56).GetBlockType() == 0 && Play.BlockAt(58, 56).GetBlockType() == 0, 500));
        Assert.True(Play.FramesUntil(() => RowHolds(51, 4) && RowHolds(51, 12), 1500));
    }

    /// <summary>
    /// Counts type 6 in the 3 x 3 around (x, y), centre included, so a full block of fuel gives 9.
    /// </summary>
    static int FuelAround(int x, int y)
    {
        int Fuel = 0;
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                Fuel += Play.BlockAt(x + i, y + j).GetBlockType() == 6 ? 1 : 0;
            }
        }
        return Fuel;
    }

    /// <summary>
    /// Scans x 1 to 98, leaving out the type 3 edge columns.
    /// </summary>
    static bool RowHolds(int y, int Type)
    {
        for (int x = 1; x < 99; x++)
        {
            if (Play.BlockAt(x, y).GetBlockType() == Type)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void FireCatchesFromLavaSpreadsBurnsAndGoesOutUnderWater()
    {
        Play.NewGame();
        // Type 2 on both sides of lava at (58, 51): one of them must catch within 100 frames.
        Play.SetBlock(57, 51, 2);
        Play.SetBlock(58, 51, 12);
        Play.SetBlock(59, 51, 2);
        // A 3 x 3 of type 6 with only its centre (44, 55) lit; later the centre must be type 0 and
        // FuelAround below 8, so at least one neighbour besides the centre has changed too.
        for (int x = 43; x < 46; x++)
        {
            for (int y = 54; y < 57; y++)
            {
                Play.SetBlock(x, y, 6, x == 44 && y == 55);
            }
        }
        Play.SetBlock(47, 56, 9, true);
        Play.SetBlock(49, 57, 2, true);
        // Lit type 2 at (42, 51) under water at (42, 52), held in by type 3 at 41 and 43; 31
        // frames after the first catch it must be out.
        Play.SetBlock(41, 52, 3);
        Play.SetBlock(42, 52, 4);
        Play.SetBlock(43, 52, 3);
        Play.SetBlock(42, 51, 2, true);
        Assert.True(Play.FramesUntil(() => Play.BlockAt(57, 51).GetIsOnFire() || Play.BlockAt(59, 51).GetIsOnFire(), 100));
        Play.Frames(31);
        Assert.False(Play.BlockAt(42, 51).GetIsOnFire());
        Assert.True(Play.FramesUntil(() => Play.BlockAt(44, 55).GetBlockType() == 0 && FuelAround(44, 55) < 8, 3000));
        // The lit type 9 at (47, 56) and type 2 at (49, 57) must both end as type 5.
        Assert.True(Play.FramesUntil(() => Play.BlockAt(47, 56).GetBlockType() == 5 && Play.BlockAt(49, 57).GetBlockType() == 5, 3000));
    }

    [Fact]
    public void WoodUnderASolidBlockTurnsToSandBlastSpreadsAndAGoldBlockPays()
    {
        GameManager M = Play.NewGame();
        // Type 2 with type 3 above must turn to 5 within 11 frames, while ground cell (57, 50),
        // with air above, must still be type 2.
        Play.SetBlock(46, 56, 2);
        Play.SetBlock(46, 57, 3);
        Play.SetBlock(53, 56, 9);
        Play.SetBlock(54, 56, 2);
        Play.SetBlock(55, 56, 5);
        // A type 11 block in the player's own cell must pay 350 gold and leave the cell empty.
        Play.SetBlock(50, 51, 11);
        Play.Frames(11);
        Assert.Equal(5, Play.BlockAt(46, 56).GetBlockType());
        Assert.Equal(2, Play.BlockAt(57, 50).GetBlockType());
        Assert.Equal(350, M.Player.GetComponent<PlayerScript>().Gold);
        Assert.Equal(0, Play.BlockAt(50, 51).GetBlockType());
        // Type 9 beside type 2 and type 5 must turn both to 9 within 1000 frames.
        Assert.True(Play.FramesUntil(() => Play.BlockAt(54, 56).GetBlockType() == 9 && Play.BlockAt(55, 56).GetBlockType() == 9, 1000));
    }

    [Fact]
    public void ReadPrefabTextureIsClippedAtTheMapsEdges()
    {
        GameManager M = Play.NewGame();
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                // Fills an 8 x 8 of texture 0 with the gold colour, then reads it at (-4, -4),
                // spanning -4 to 3, and at (96, 96), spanning 96 to 103.
                M.AllPrefabTextures[0].SetPixel(x, y, M.TexturePrefabColourCodes[11]);
            }
        }
        M.ReadPrefabTexture(0, new Vector2Int(-4, -4));
        M.ReadPrefabTexture(0, new Vector2Int(96, 96));
        // Edge cells (0, 2) and (2, 0) must keep type 3 while (3, 3) becomes 11; at the far corner
        // (99, 99) becomes 11 although x 99 is an edge column.
        Assert.Equal(3, Play.BlockAt(0, 2).GetBlockType());
        Assert.Equal(3, Play.BlockAt(2, 0).GetBlockType());
        Assert.Equal(11, Play.BlockAt(3, 3).GetBlockType());
        Assert.Equal(11, Play.BlockAt(99, 99).GetBlockType());
    }

    [Fact]
    public void GrenadeBlastsBreakOnlyWhatTheirHardnessAllows()
    {
        GameManager M = Play.NewGame();
        Play.SetBlock(44, 55, 6);
        Play.SetBlock(45, 55, 3);
        Play.SetBlock(47, 55, 2);
        // From (45.5, 55.5) with 2: type 6 (hardness 2) at 44 must break, type 3 (hardness 4) at
        // 45 and type 2 (hardness 1) two cells away at 47 must not.
        M.TryDestroyClosestTiles(new Vector3(45.5f, 55.5f, 0), 2);
        Assert.Equal(0, Play.BlockAt(44, 55).GetBlockType());
        Assert.Equal(3, Play.BlockAt(45, 55).GetBlockType());
        Assert.Equal(2, Play.BlockAt(47, 55).GetBlockType());
        // With 100 at the corner, inner cell (1, 1) must break while edge cell (0, 1), hardness 4,
        // stays.
        M.TryDestroyClosestTiles(new Vector3(0.5f, 0.5f, 0), 100);
        Assert.Equal(0, Play.BlockAt(1, 1).GetBlockType());
        Assert.Equal(3, Play.BlockAt(0, 1).GetBlockType());
    }

    [Fact]
    public void ExplosionDamageAndShakeFallOffWithDistance()
    {
        GameManager M = Play.NewGame();
        // Both enemies are added to AllEnemies by hand; Near is 1 unit from the blast and must
        // drop to 90, Far is 2 units away and must stay at 100.
        GameObject Near = Play.Spawn(M.EnemyPrefab, 40.5f, 55);
        GameObject Far = Play.Spawn(M.EnemyPrefab, 43.5f, 55);
        M.AllEnemies.Add(Near);
        M.AllEnemies.Add(Far);
        M.ExplosionDamageEnemies(new Vector2(41.5f, 55));
        // A blast at the player's own position must leave it at 80.
        M.ExplosionDamagePlayer(M.Player.transform.position);
        Assert.Equal(90, Play.Bar(Near.GetComponent<EnemyScript>().Healthbar).Health);
        Assert.Equal(100, Play.Bar(Far.GetComponent<EnemyScript>().Healthbar).Health);
        Assert.Equal(80, Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar).Health);

        Transform Camera = M.MainCamera.transform;
        // (400, 300) is the screen centre, which ScreenToWorldPoint maps to the camera's own
        // position, so the camera should sit on the player's x.
        Input.mousePosition = new Vector3(400, 300, 0);
        Play.Frames(3);
        // A shake 6 units away must leave the camera on the player's x; one at the player must
        // move it off.
        M.ExplosionShake(M.Player.transform.position + new Vector3(6, 0, 0), 0.5f);
        Play.Frames(5);
        Assert.Equal(M.Player.transform.position.x, Camera.position.x);
        M.ExplosionShake(M.Player.transform.position, 0.5f);
        Play.Frames(5);
        Assert.NotEqual(M.Player.transform.position.x, Camera.position.x);
    }

    [Fact]
    public void IsInLiquidHoldsUpToTheMapsEdgesAndIsFalseBeyond()
    {
        GameManager M = Play.NewGame();
        Play.SetBlock(99, 99, 4);
        // (99.5, 99.5) is inside the last cell and counts; points half a unit past any edge must
        // give false.
        Assert.True(M.IsInLiquid(new Vector3(99.5f, 99.5f, 0), 4));
        Assert.False(M.IsInLiquid(new Vector3(99.5f, 99.5f, 0), 12));
        Assert.False(M.IsInLiquid(new Vector3(100.5f, 99.5f, 0), 4));
        Assert.False(M.IsInLiquid(new Vector3(99.5f, 100.5f, 0), 4));
        Assert.False(M.IsInLiquid(new Vector3(-0.5f, 5, 0), 4));
        Assert.False(M.IsInLiquid(new Vector3(5, -0.5f, 0), 4));
    }

    [Fact]
    public void BulletsSpareTheirOwnSideAndPickupsPayOnlyThePlayer()
    {
        GameManager M = Play.NewGame();
        EnemyScript Prefab = M.EnemyPrefab.GetComponent<EnemyScript>();
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 45.5f, 51.2f);
        // Each bullet is tagged for the side it sits on: the player's at the player, the enemy's
        // at the enemy; neither may hurt, and the pickup on the enemy must pay nothing and stay.
        Play.Spawn(Prefab.BulletPrefab, 50.5f, 51.3f).tag = "PlayerProjectile";
        Play.Spawn(Prefab.BulletPrefab, 45.5f, 51.2f).tag = "EnemyProjectile";
        GameObject Pickup = Play.Spawn(Prefab.GoldPickupPrefab, 45.5f, 51.2f);
        Play.Frames(2);
        Assert.Equal(100, Play.Bar(M.Player.GetComponent<PlayerScript>().Healthbar).Health);
        Assert.Equal(100, Play.Bar(Enemy.GetComponent<EnemyScript>().Healthbar).Health);
        Assert.Equal(0, M.Player.GetComponent<PlayerScript>().Gold);
        Assert.True(Pickup != null);
    }

    [Fact]
    public void PlayerFloatsInWaterDrownsWithoutOxygenAndBurnsInLava()
    {
        GameManager M = Play.NewGame();
        PlayerScript Player = M.Player.GetComponent<PlayerScript>();
        HealthbarScript Health = Play.Bar(Player.Healthbar);
        // Column 50 holds water in rows 51 to 55, walled by type 3 at 49 and 51 and capped at 56,
        // with the player inside.
        for (int y = 51; y < 57; y++)
        {
            Play.SetBlock(49, y, 3);
            Play.SetBlock(51, y, 3);
            Play.SetBlock(50, y, y < 56 ? 4 : 3);
        }
        Play.Frames(30);
        Assert.True(M.Player.transform.position.y > 51.5f);
        Assert.True(Play.Bar(Player.OxygenHealthbar).Health < 100);
        // Health must first drop only once oxygen is 0, and then to 80.
        Assert.True(Play.FramesUntil(() => Health.Health < 100, 700));
        Assert.Equal(0, Play.Bar(Player.OxygenHealthbar).Health);
        Assert.Equal(80, Health.Health);
        // The water is swapped for lava; 3 frames later health must be 70 to 75.
        for (int y = 51; y < 56; y++)
        {
            Play.SetBlock(50, y, 12);
        }
        Play.Frames(3);
        Assert.InRange(Health.Health, 70, 75);
    }

    [Fact]
    public void FHealsTheGoldTextShowsGoldAndNoHealthMakesARagdoll()
    {
        GameManager M = Play.NewGame();
        PlayerScript Player = M.Player.GetComponent<PlayerScript>();
        HealthbarScript Health = Play.Bar(Player.Healthbar);
        Health.Health = 50;
        Player.Gold = 7;
        // F must heal 50 to 60 and the gold text read "Gold: 7".
        Input.PressKey(KeyCode.F);
        Play.Frames(2);
        Assert.Equal(60, Health.Health);
        Assert.Equal("Gold: 7", Player.GoldText.text);
        // Health 0 must start the ragdoll timer, set the UI canvas scale to 0, remove the player
        // script and show the pause menu.
        Health.Health = 0;
        Play.Frames(2);
        Assert.True(M.Player.GetComponent<RagdollTimer>().HasEnabledRagdollTimer);
        Assert.Equal(0, Scene0.UICanvas.scaleFactor);
        Assert.True(Player == null);
        Assert.True(M.PauseMenuCanvas.activeSelf);
    }

    [Fact]
    public void GrenadiersThrowGrenadesAndEnemiesFleeThem()
    {
        GameManager M = Play.NewGame();
        GameObject Grenadier = Play.Spawn(M.EnemyPrefab, 46.5f, 51.2f);
        // Made a grenadier before any frame runs; it must take colour 1, throw an Explosive within
        // 60 frames and be further left 40 frames after, away from the player on its right.
        Grenadier.GetComponent<EnemyScript>().EnemyVariant = 1;
        Play.Frames(2);
        Assert.Equal(M.EnemyPrefab.GetComponent<EnemyScript>().EnemyVariantColours[1], Grenadier.GetComponent<SpriteRenderer>().color);
        Assert.True(Play.FramesUntil(() => GameObject.FindGameObjectWithTag("Explosive") != null, 60));
        float ThrownFrom = Grenadier.transform.position.x;
        Play.Frames(40);
        Assert.True(Grenadier.transform.position.x < ThrownFrom);
    }

    [Fact]
    public void EnemiesWithNoHealthBurstDropGoldAndBecomeRagdollsAndFarOnesGo()
    {
        GameManager M = Play.NewGame();
        // Dying is 4 units left of the player, Far 20 right; both are listed in AllEnemies by
        // hand.
        GameObject Dying = Play.Spawn(M.EnemyPrefab, 46.5f, 51.2f);
        GameObject Far = Play.Spawn(M.EnemyPrefab, 70.5f, 51.2f);
        M.AllEnemies.Add(Dying);
        M.AllEnemies.Add(Far);
        Play.Frames(2);
        Play.Bar(Dying.GetComponent<EnemyScript>().Healthbar).Health = 0;
        Play.Frames(2);
        // Both must lose EnemyScript and leave the list empty; only Dying is checked for a
        // ragdoll, and 4 to 8 objects tagged Pickup and one untagged particle object must appear.
        Assert.False(Dying.GetComponent<EnemyScript>());
        Assert.False(Far.GetComponent<EnemyScript>());
        Assert.True(Dying.GetComponent<RagdollTimer>().HasEnabledRagdollTimer);
        Assert.Empty(M.AllEnemies);
        Assert.InRange(Play.All<PickupScript>("Pickup").Count, 4, 8);
        Assert.Single(Play.All<ExplosionParticlesScript>());
    }

    [Fact]
    public void EnemiesAndRagdollsRiseInLavaWhichBurnsEnemies()
    {
        GameManager M = Play.NewGame();
        // Column 44 holds lava in rows 51 to 55, walled by type 3 at 43 and 45 and capped at 56.
        for (int y = 51; y < 57; y++)
        {
            Play.SetBlock(43, y, 3);
            Play.SetBlock(45, y, 3);
            Play.SetBlock(44, y, y < 56 ? 12 : 3);
        }
        GameObject Enemy = Play.Spawn(M.EnemyPrefab, 44.5f, 51.2f);
        Play.Frames(20);
        Assert.True(Enemy.transform.position.y > 51.5f);
        Assert.True(Play.Bar(Enemy.GetComponent<EnemyScript>().Healthbar).Health < 100);
        // The enemy must lose its script within 100 frames; put back at the bottom, its ragdoll
        // must rise too.
        Assert.True(Play.FramesUntil(() => !Enemy.GetComponent<EnemyScript>(), 100));
        Enemy.transform.position = new Vector3(44.5f, 51.2f, 0);
        Play.Frames(20);
        Assert.True(Enemy.transform.position.y > 51.5f);
    }
}
