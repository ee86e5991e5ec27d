/*
 * Builds and runs a tile world held in BlockArrays, a grid indexed as [x].Blocks[y] whose indices
 * are also the tile coordinates of three tilemaps. Start fills the grid with SetBlock, then stamps
 * image-defined structures over it through GenerateRandomPrefabs and ReadPrefabTexture. Every
 * change to a cell is followed by UpdateTile so the tilemaps match the grid. Every 0.2 seconds of
 * scaled time, Update sweeps the whole grid to spawn enemies, move liquids and change blocks near
 * the player. Update also drives the pause menu and Time.timeScale, while other scripts call the
 * explosion methods and IsInLiquid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Grid size in cells; both loops and every bounds check use these as exclusive upper limits.
	/// </summary>
	public int Width = 100;
	public int Height = 100;
	/// <summary>
	/// Rows above Height - HeightOffsetDown are generated as type 0 and get no back-layer tile;
	/// with the defaults that is every row above 50.
	/// </summary>
	public int HeightOffsetDown = 50;

	public GameObject ExplosionParticlesPrefab;
	public GameObject Player;
	public GameObject MainCamera;
	public GameObject TileMapBackLayer;
	public GameObject TileMap;
	public GameObject TileMapFrontLayer;
	/// <summary>
	/// Indexed by block type ID; UpdateTile also uses index 0 to clear a cell, and index 7 as the
	/// fire overlay, while GenerateTileMap uses index 3 for the back layer.
	/// </summary>
	public TileBase[] AllTileBases;
	public BlockArray[] BlockArrays;

	public Texture2D[] AllPrefabTextures;
	/// <summary>
	/// The index of a matching colour here is the block type written by ReadPrefabTexture.
	/// </summary>
	public Color32[] TexturePrefabColourCodes;

	public GameObject EnemyPrefab;
	public GameObject EnemiesContainer;

	public bool IsPauseMenu = false;
	public GameObject PauseMenuCanvas;
	/// <summary>
	/// Maps pixel (i, j) of the chosen texture to cell StartPosition + (i, j). A pixel sets that
	/// cell's type only when all four channels equal a colour code; if several codes match, the
	/// last one wins, and unmatched pixels leave the cell unchanged. Cells outside the grid, or on
	/// row or column 0, are skipped.
	/// </summary>
	public void ReadPrefabTexture(int num, Vector2Int StartPosition)
	{
		Color32 CurrPixel;
		Vector2Int CurrBlockPos;

		int i = 0, j = 0, k = 0, ColourID = -1;
		for (i = 0; i < AllPrefabTextures[num].width; i++)
		{
			for (j = 0; j < AllPrefabTextures[num].height; j++)
			{
				ColourID = -1;
				CurrPixel = AllPrefabTextures[num].GetPixel(i, j);
				for (k = 0; k < TexturePrefabColourCodes.Length; k++)
				{
					if (CurrPixel.r == TexturePrefabColourCodes[k].r
						&& CurrPixel.g == TexturePrefabColourCodes[k].g
						&& CurrPixel.b == TexturePrefabColourCodes[k].b
						&& CurrPixel.a == TexturePrefabColourCodes[k].a)
					{
						ColourID = k;
					}
				}

				if (ColourID != -1)
				{
					CurrBlockPos = new Vector2Int(StartPosition.x + i, StartPosition.y + j);

					if (CurrBlockPos.x > 0 && CurrBlockPos.x < Width
						&& CurrBlockPos.y > 0 && CurrBlockPos.y < Height)
					{
						BlockArrays[CurrBlockPos.x].Blocks[CurrBlockPos.y].SetBlockType(ColourID);
						UpdateTile(BlockArrays, CurrBlockPos.x, CurrBlockPos.y);
					}
				}
			}
		}
	}
	/// <summary>
	/// Checks the 3x3 block of cells around the cell that contains Position. Each cell inside the
	/// grid is cleared to type 0 when DamageHardness is at least its hardness, and its tile is
	/// redrawn.
	/// </summary>
	public void TryDestroyClosestTiles(Vector3 Position, float DamageHardness)
	{
		Vector3Int TilemapPosBase = TileMap.GetComponent<Tilemap>().WorldToCell(Position);

		Vector3Int TilemapPos;

		int i = 0, j = 0;
		for (i = -1; i < 2; i++)
		{
			for (j = -1; j < 2; j++)
			{
				TilemapPos = new Vector3Int(TilemapPosBase.x + i, TilemapPosBase.y + j, 0);

				if (TilemapPos.x < Width
					&& TilemapPos.x > 0
					&& TilemapPos.y < Height
					&& TilemapPos.y > 0)
				{
					if (DamageHardness >= BlockArrays[TilemapPos.x].Blocks[TilemapPos.y].GetBlockHardness())
					{
						BlockArrays[TilemapPos.x].Blocks[TilemapPos.y].SetBlockType(0);
						UpdateTile(BlockArrays, TilemapPos.x, TilemapPos.y);
					}
				}
			}
		}
	}
	/// <summary>
	/// Damage falls linearly from 1 at the bomb to 0 at 2 units. At 1 unit the factor is 0.5, so 10
	/// health is lost. The PlayerScript check skips the player once OnRagdollStart has removed that
	/// script.
	/// </summary>
	public void ExplosionDamagePlayer(Vector2 BombPosition)
	{
		if (Player.GetComponent<PlayerScript>())
		{
			Vector2 DispToPlayer = BombPosition - new Vector2(Player.transform.position.x, Player.transform.position.y);

			float Damage = 1;

			Damage -= (DispToPlayer.magnitude * 0.5f);
			

			if (Damage <= 0)
			{
				Damage = 0;
			}

			Player.GetComponent<PlayerScript>().Healthbar.GetComponent<HealthbarScript>().Health -= 20 * Damage;
		}
	}
	/// <summary>
	/// Applies the same falloff as the player damage to each enemy. Destroyed entries read as null
	/// and are skipped, but they stay in the list.
	/// </summary>
	public void ExplosionDamageEnemies(Vector2 BombPosition)
	{
		int i = 0;
		for (i = 0; i < AllEnemies.Count; i++)
		{
			if (AllEnemies[i] != null)
			{
				if (AllEnemies[i].GetComponent<EnemyScript>())
				{
					Vector2 DispToEnemy = BombPosition - new Vector2(AllEnemies[i].transform.position.x, AllEnemies[i].transform.position.y);

					float Damage = 1;

					Damage -= (DispToEnemy.magnitude * 0.5f);


					if (Damage <= 0)
					{
						Damage = 0;
					}

					AllEnemies[i].GetComponent<EnemyScript>().Healthbar.GetComponent<HealthbarScript>().Health -= 20 * Damage;
				}
			}
		}
	}
	/// <summary>
	/// Power falls from 1 to 0 over 5 units before being scaled by 0.2. At 2.5 units the power is
	/// 0.5, so 0.1 is passed as the second argument.
	/// </summary>
	public void ExplosionShake(Vector2 BombPosition, float Duration)
	{
		Vector2 DispToPlayer = BombPosition - new Vector2(Player.transform.position.x, Player.transform.position.y);

		float Power = 1;

		Power -= (DispToPlayer.magnitude * 0.2f);


		if (Power <= 0)
		{
			Power = 0;
		}

		MainCamera.GetComponent<CameraScript>().SetCameraShakeTimer(Duration, Power * 0.2f, 0.2f);
	}

	public void SpawnExplosionParticles(float Duration, Vector3 ObjectPosition)
	{
		GameObject ParticlesObj = Instantiate(ExplosionParticlesPrefab, ObjectPosition, Quaternion.identity, null);
		ParticlesObj.GetComponent<ExplosionParticlesScript>().DestroyTimer = Duration;
	}

	/// <summary>
	/// Picks the initial type of cell (i, j). The outer columns and row 0 get type 3, and cells
	/// above row Height - HeightOffsetDown get type 0. Below that, a randomly chosen band of 8 to
	/// 14 rows under the open rows is type 2. Deeper cells are type 2 with about 37% chance, type 6
	/// with about 2%, type 4 with about 12%, and type 0 otherwise. Random.Range with ints excludes
	/// its maximum, so "&gt; 60" holds for 39 of 100 values.
	/// </summary>
	private Block SetBlock(int i, int j)
	{
		Block B = new Block();

		B.BlockPos = new Vector2Int(i, j);

		if (i == 0 || i == Width - 1 || (j == 0 && j < Height - HeightOffsetDown))
		{
			B.SetBlockType(3);
		}
		else
		{
			if (j > Height - HeightOffsetDown)
			{
				B.SetBlockType(0);
			}
			else
			{
				if (j > Height - Random.Range(8 + HeightOffsetDown, 15 + HeightOffsetDown))
				{
					B.SetBlockType(2);
				}
				else
				{
					if (Random.Range(0, 100) > 60)
					{
						if (Random.Range(0, 100) > 4)
						{
							B.SetBlockType(2);
						}
						else
						{
							B.SetBlockType(6);
						}
					}
					else
					{
						if (Random.Range(0, 100) > 80)
						{
							B.SetBlockType(4);
						}
						else
						{
							B.SetBlockType(0);
						}
					}
				}
			}
		}
		

		return B;
	}
	/// <summary>
	/// Rebuilds the grid from scratch column by column. UpdateTile may run before later cells exist
	/// because it reads only cell [i][j]. The back layer gets tile 3 only below row Height -
	/// HeightOffsetDown.
	/// </summary>
	private void GenerateTileMap()
	{
		TileMap.GetComponent<Tilemap>().ClearAllTiles();

		BlockArrays = new BlockArray[Width];

		int i = 0, j = 0;
		for (i = 0; i < Width; i++)
		{
			BlockArrays[i] = new BlockArray();
			BlockArrays[i].Blocks = new Block[Height];

			for (j = 0; j < Height; j++)
			{
				BlockArrays[i].Blocks[j] = SetBlock(i, j);

				UpdateTile(BlockArrays, i, j);

				if (BlockArrays[i].Blocks[j].BlockPos.y < Height - HeightOffsetDown)
				{
					TileMapBackLayer.GetComponent<Tilemap>().SetTile(new Vector3Int(BlockArrays[i].Blocks[j].BlockPos.x, BlockArrays[i].Blocks[j].BlockPos.y, 0), AllTileBases[3]);
				}
			}
		}
	}
	/// <summary>
	/// Draws the cell's type tile on the given tilemap alone, without the clearing, fire handling
	/// or layer choice done by the public overload.
	/// </summary>
	private void UpdateTile(BlockArray[] TheBlockArrays, GameObject Tilemap, int i, int j)
	{
		Tilemap.GetComponent<UnityEngine.Tilemaps.Tilemap>().SetTile(new Vector3Int(TheBlockArrays[i].Blocks[j].BlockPos.x, TheBlockArrays[i].Blocks[j].BlockPos.y, 0), AllTileBases[TheBlockArrays[i].Blocks[j].GetBlockType()]);
	}
	/// <summary>
	/// Both tilemaps are cleared first so that a cell moving between the main and front layers
	/// leaves no stale tile behind. This also changes block state: a burning cell that is not
	/// flammable loses its fire, and a burning type 4 cell becomes type 0. Types 4 and 12 are drawn
	/// on the front layer and every other type on the main one.
	/// </summary>
	public void UpdateTile(BlockArray[] TheBlockArrays, int i, int j)
	{
		TileMap.GetComponent<Tilemap>().SetTile(new Vector3Int(i, j, 0), AllTileBases[0]);
		TileMapFrontLayer.GetComponent<Tilemap>().SetTile(new Vector3Int(i, j, 0), AllTileBases[0]);

		if (TheBlockArrays[i].Blocks[j].GetIsOnFire())
		{
			if (!TheBlockArrays[i].Blocks[j].GetIsFlammable())
			{
				TheBlockArrays[i].Blocks[j].SetIsOnFire(false);
			}
			else
			{
				TileMapFrontLayer.GetComponent<Tilemap>().SetTile(new Vector3Int(TheBlockArrays[i].Blocks[j].BlockPos.x, TheBlockArrays[i].Blocks[j].BlockPos.y, 0), AllTileBases[7]);

				if (TheBlockArrays[i].Blocks[j].GetBlockType() == 4)
				{
					TheBlockArrays[i].Blocks[j].SetBlockType(0);
				}
			}
		}

		if (TheBlockArrays[i].Blocks[j].GetBlockType() == 4 || TheBlockArrays[i].Blocks[j].GetBlockType() == 12)
		{
			TileMapFrontLayer.GetComponent<Tilemap>().SetTile(new Vector3Int(TheBlockArrays[i].Blocks[j].BlockPos.x, TheBlockArrays[i].Blocks[j].BlockPos.y, 0), AllTileBases[TheBlockArrays[i].Blocks[j].GetBlockType()]);
		}
		else
		{
			TileMap.GetComponent<Tilemap>().SetTile(new Vector3Int(TheBlockArrays[i].Blocks[j].BlockPos.x, TheBlockArrays[i].Blocks[j].BlockPos.y, 0), AllTileBases[TheBlockArrays[i].Blocks[j].GetBlockType()]);
		}
	}


	/// <summary>
	/// The count comes from Random.Range(min, max) with max excluded; for example, 80 and 140 give
	/// 80 to 139 structures. The start range keeps the texture's width and height inside the grid
	/// after subtracting the max offsets. Each structure is stamped immediately, so later stamps
	/// overwrite earlier ones.
	/// </summary>
	private void GenerateRandomPrefabs(int min, int max, int[] PrefabTextures, int MinWidthOffset, int MaxWidthOffset, int MinHeightOffset, int MaxHeightOffset)
	{
		int AmountOfPrefabs = Random.Range(min, max);
		int i = 0;
		for (i = 0; i < AmountOfPrefabs; i++)
		{
			int RandomNo = Random.Range(0, PrefabTextures.Length);
			int PrefabTextureNo = PrefabTextures[RandomNo];

			Vector2Int StartPosition = new Vector2Int(Random.Range(MinWidthOffset, Width - AllPrefabTextures[PrefabTextureNo].width - MaxWidthOffset), Random.Range(MinHeightOffset, Height - AllPrefabTextures[PrefabTextureNo].height - MaxHeightOffset));
			ReadPrefabTexture(PrefabTextureNo, StartPosition);
		}
	}

    /// <summary>
    /// The group arrays hold indices into AllPrefabTextures, and the call order sets which
    /// structures overwrite others. For mountains with the defaults, y runs from 38 to below 100 -
    /// height - 38, which places them around the surface row. Oil wells start at row 70 or above.
    /// Random.Range(1, 1) returns 1, so exactly one pyramid is stamped.
    /// </summary>
    private void Start()
    {
		GenerateTileMap();

		int[] GoldBlockPrefabs = new int[]
		{
			12,
			13,
			14,
			15,
			16,
			17,
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			25,
		};
		int[] DiamondBlockPrefabs = new int[]
		{
			7,
			8,
			9,
			10,
			11,
		};
		int[] ClayLakePrefabs = new int[]
		{
			0,
			1,
			3,
			4,
			5,
			6,
		};
		int[] OilLakesPrefabs = new int[]
		{
			2,
		};
		int[] OilWellPrefabs = new int[]
		{
			32,
			33,
		};
		int[] MountainPrefabs = new int[]
		{
			34,
			35,
			36,
			37,
			38,
			39,
			40,
		};
		int[] CastlePrefabs = new int[]
		{
			42,
			43,
			44,
			45,
			46,
		};
		int[] PyramidPrefabs = new int[]
		{
			41,
		};

		GenerateRandomPrefabs(2, 4, MountainPrefabs, 0, 0, Height - HeightOffsetDown - 12, HeightOffsetDown - 12);
		GenerateRandomPrefabs(80, 140, GoldBlockPrefabs, 0, 0, 0, HeightOffsetDown);
		GenerateRandomPrefabs(10, 30, DiamondBlockPrefabs, 0, 0, 0, HeightOffsetDown);
		GenerateRandomPrefabs(20, 30, ClayLakePrefabs, 0, 0, 0, HeightOffsetDown);
		GenerateRandomPrefabs(0, 2, OilLakesPrefabs, 0, 0, 0, HeightOffsetDown);
		GenerateRandomPrefabs(2, 5, OilWellPrefabs, 0, 0, Height - HeightOffsetDown + 20, 0);
		GenerateRandomPrefabs(40, 100, CastlePrefabs, 0, 0, 0, HeightOffsetDown);
		GenerateRandomPrefabs(1, 1, PyramidPrefabs, 0, 0, Height - HeightOffsetDown - 34, HeightOffsetDown - 34);
	}
	/// <summary>
	/// Seconds left until the next BlockLogic sweep; Update resets it to 0.2.
	/// </summary>
	private float BlockLogicTimer = 0.2f;

	/// <summary>
	/// Entries of destroyed enemies become null and still count toward the 40-enemy cap until
	/// RemoveAllEmptyIndexFromAllEnemiesList runs.
	/// </summary>
	public List<GameObject> AllEnemies = new List<GameObject>();
	private float AllEnemiesSetTimer = 1;
	/// <summary>
	/// Visits every cell once per sweep and works out its world position and its offset from the
	/// player. Enemy spawning, liquids and block rules run in that order for each cell. Changes are
	/// written in place, so cells visited later in the same sweep already see them.
	/// </summary>
	private void BlockLogic()
	{
		Vector3 CellWorldPos;
		Vector3 DispToPlayer;

		int i = 0, j = 0;
		for (i = 0; i < Width; i++)
		{
			for (j = 0; j < Height; j++)
			{
				CellWorldPos = TileMap.GetComponent<Tilemap>().CellToWorld(new Vector3Int(i, j, 0));
				DispToPlayer = CellWorldPos - Player.transform.position;

				SpawnEnemies(i, j, CellWorldPos, DispToPlayer);
				CycleLiquids(i, j, CellWorldPos, DispToPlayer);
				CycleBlocks(i, j, CellWorldPos, DispToPlayer);
			}
		}
	}
	/// <summary>
	/// Walks backwards so that RemoveAt does not shift an entry that has not been checked yet.
	/// </summary>
	public void RemoveAllEmptyIndexFromAllEnemiesList()
	{
		int i = 0;
		for (i = AllEnemies.Count - 1; i > -1; i--)
		{
			if (AllEnemies[i] == null)
			{
				AllEnemies.RemoveAt(i);  // ... remove the current object from the List.
			}
		}
	}
	/// <summary>
	/// An eligible cell lies 8 to 15 units from the player, below row Height - HeightOffsetDown -
	/// 30 (row 20 with the defaults), and is type 0, and the list holds fewer than 40 entries. Such
	/// a cell spawns with a 1-in-1000 chance per sweep, since only 999 exceeds 998. Null entries
	/// are cleared after the cap check, just before spawning. Variant 0 is chosen 85% of the time
	/// and variant 1 otherwise.
	/// </summary>
	private void SpawnEnemies(int i, int j, Vector3 CellWorldPos, Vector3 DispToPlayer)
	{
		if (DispToPlayer.magnitude > 8 && DispToPlayer.magnitude < 15
			&& j < Height - HeightOffsetDown - 30
			&& BlockArrays[i].Blocks[j].GetBlockType() == 0
			&& AllEnemies.Count < 40
			&& Random.Range(0, 1000) > 998)
		{
			RemoveAllEmptyIndexFromAllEnemiesList();
			GameObject CurrentEnemy = Instantiate(EnemyPrefab, CellWorldPos, Quaternion.identity, EnemiesContainer.transform);

			int RandomNoForEnemyVariant;

			if (Random.Range(0, 100) < 85)
			{
				RandomNoForEnemyVariant = 0;
			}
			else
			{
				RandomNoForEnemyVariant = 1;
			}

			CurrentEnemy.GetComponent<EnemyScript>().EnemyVariant = RandomNoForEnemyVariant;
			CurrentEnemy.name = "Enemy Variant(" + CurrentEnemy.GetComponent<EnemyScript>().EnemyVariant + ")";

			AllEnemies.Add(CurrentEnemy);
		}
	}
	/// <summary>
	/// A non-empty block above that is not type 4 counts as stable, and it turns a type 2 cell into
	/// type 5. The rest of this method runs only within 10 units of the player. The 3x3 scan
	/// includes the cell itself.
	/// </summary>
	private void CycleBlocks(int i, int j, Vector3 CellWorldPos, Vector3 DispToPlayer)
	{
		int k = 0, l = 0;

		bool BlockIsUnderAStableBlock = false;
		if (j + 1 > 0 && j + 1 < Height)
		{
			if (BlockArrays[i].Blocks[j + 1].GetBlockType() != 0
				&& BlockArrays[i].Blocks[j + 1].GetBlockType() != 4)
			{
				BlockIsUnderAStableBlock = true;

				if (BlockArrays[i].Blocks[j].GetBlockType() == 2)
				{
					BlockArrays[i].Blocks[j].SetBlockType(5);

					UpdateTile(BlockArrays, i, j);
				}
			}
		}

		bool CanFindWater = false, CanFindFire = false, CanFindBlast = false;

		if (DispToPlayer.magnitude < 10)
		{
			for (k = -1; k < 2; k++)
			{
				for (l = -1; l < 2; l++)
				{
					if (i + k > 0 && i + k < Width && j + l > 0 && j + l < Height)
					{
						// A type 5 cell with no stable block above reverts to type 2 with a 4%
						// chance for each type 2 cell in the scan, so it gets up to nine tries per
						// sweep.
						if (BlockArrays[i].Blocks[j].GetBlockType() == 5)
						{
							if (!BlockIsUnderAStableBlock)
							{
								if (BlockArrays[i + k].Blocks[j + l].GetBlockType() == 2)
								{
									if (Random.Range(0, 100) > 95)
									{
										BlockArrays[i].Blocks[j].SetBlockType(2);
										UpdateTile(BlockArrays, i, j);
									}
								}
							}
						}

						if (BlockArrays[i + k].Blocks[j + l].GetBlockType() == 4)
						{
							// Only type 4 directly above (k = 0, l = 1) can put out fire below it.
							if (k == 0 && l == 1)
							{
								CanFindWater = true;
							}
						}

						if (BlockArrays[i + k].Blocks[j + l].GetIsOnFire())
						{
							CanFindFire = true;
						}
						if (BlockArrays[i + k].Blocks[j + l].GetBlockType() == 9)
						{
							CanFindBlast = true;
						}


						// Standing on or next to a type 11 cell gives the player 350 gold and
						// clears the cell.
						Vector3Int PlayerPositionCell = TileMap.GetComponent<Tilemap>().WorldToCell(Player.transform.position);
						if (PlayerPositionCell.x == i + k && PlayerPositionCell.y == j + l)
						{
							if (BlockArrays[i].Blocks[j].GetBlockType() == 11)
							{
								Player.GetComponent<PlayerScript>().Gold += 350;

								BlockArrays[i].Blocks[j].SetBlockType(0);
								UpdateTile(BlockArrays, i, j);
							}
						}
					}
				}
			}

			if (BlockArrays[i].Blocks[j].GetIsOnFire())
			{
				if (CanFindWater)
				{
					BlockArrays[i].Blocks[j].SetIsOnFire(false);

					UpdateTile(BlockArrays, i, j);
				}
			}
			// A type 9 cell in the scan turns a type 2 or 5 cell into type 9 with a 29% chance,
			// since values 71 to 99 pass.
			if (CanFindBlast)
			{
				if (BlockArrays[i].Blocks[j].GetBlockType() == 2 || BlockArrays[i].Blocks[j].GetBlockType() == 5)
				{
					if (Random.Range(0, 100) > 70)
					{
						BlockArrays[i].Blocks[j].SetBlockType(9);
						UpdateTile(BlockArrays, i, j);
					}
				}
			}
			// Fire anywhere in the scan ignites a flammable cell with a 9% chance per sweep.
			if (CanFindFire)
			{
				if (BlockArrays[i].Blocks[j].GetIsFlammable())
				{
					if (Random.Range(0, 100) > 90)
					{
						BlockArrays[i].Blocks[j].SetIsOnFire(true);

						UpdateTile(BlockArrays, i, j);
					}
				}
			}

			// A burning cell changes with a 4% chance per sweep: types 2 and 9 become type 5, and
			// type 6 becomes type 0.
			if (BlockArrays[i].Blocks[j].GetIsOnFire())
			{
				if (Random.Range(0, 100) > 95)
				{
					if (BlockArrays[i].Blocks[j].GetBlockType() == 2 || BlockArrays[i].Blocks[j].GetBlockType() == 9)
					{
						BlockArrays[i].Blocks[j].SetBlockType(5);
					}
					if (BlockArrays[i].Blocks[j].GetBlockType() == 6)
					{
						BlockArrays[i].Blocks[j].SetBlockType(0);
					}

					UpdateTile(BlockArrays, i, j);
				}
			}
		}
	}
	/// <summary>
	/// Called only for a type 0 cell. It pulls one unit of CurrLiquid into the cell from above with
	/// about 49% chance, otherwise from the right with about half the remaining chance, and
	/// otherwise from the left. The source cell becomes type 0. For example, with type 4 at (i,
	/// j+1), the first branch moves it down into (i, j).
	/// </summary>
	private void SimpleLiquidMovement(int i, int j, int CurrLiquid)
	{
		if (Random.Range(0, 100) > 50)
		{
			if (j + 1 > 0 && j + 1 < Height)
			{
				if (BlockArrays[i].Blocks[j + 1].GetBlockType() == CurrLiquid)
				{
					BlockArrays[i].Blocks[j].SetBlockType(CurrLiquid);
					BlockArrays[i].Blocks[j + 1].SetBlockType(0);

					UpdateTile(BlockArrays, i, j);
					UpdateTile(BlockArrays, i, j + 1);
				}
			}
		}
		else if (Random.Range(0, 100) > 50)
		{
			if (i + 1 > 0 && i + 1 < Width)
			{
				if (BlockArrays[i + 1].Blocks[j].GetBlockType() == CurrLiquid)
				{
					BlockArrays[i].Blocks[j].SetBlockType(CurrLiquid);
					BlockArrays[i + 1].Blocks[j].SetBlockType(0);

					UpdateTile(BlockArrays, i, j);
					UpdateTile(BlockArrays, i + 1, j);
				}
			}
		}
		else
		{
			if (i - 1 > 0 && i - 1 < Width)
			{
				if (BlockArrays[i - 1].Blocks[j].GetBlockType() == CurrLiquid)
				{
					BlockArrays[i].Blocks[j].SetBlockType(CurrLiquid);
					BlockArrays[i - 1].Blocks[j].SetBlockType(0);

					UpdateTile(BlockArrays, i, j);
					UpdateTile(BlockArrays, i - 1, j);
				}
			}
		}
	}
	/// <summary>
	/// Liquids move only within 40 units of the player. A type 12 cell next to any type 4 cell in
	/// its 3x3 becomes type 3. Each flammable neighbour ignites with a 59% chance.
	/// </summary>
	private void CycleLiquids(int i, int j, Vector3 CellWorldPos, Vector3 DispToPlayer)
	{
		if (DispToPlayer.magnitude < 40)
		{
			//Liquids
			if (BlockArrays[i].Blocks[j].GetBlockType() == 0)
			{
				SimpleLiquidMovement(i, j, 4);

				SimpleLiquidMovement(i, j, 12);
			}

			if (BlockArrays[i].Blocks[j].GetBlockType() == 12)
			{
				int k = 0, l = 0;
				for (k = -1; k < 2; k++)
				{
					if (i + k > 0 && i + k < Width)
					{
						for (l = -1; l < 2; l++)
						{
							if (j + l > 0 && j + l < Height)
							{
								if (BlockArrays[i + k].Blocks[j + l].GetBlockType() == 4)
								{
									BlockArrays[i].Blocks[j].SetBlockType(3);

									UpdateTile(BlockArrays, i, j);
								}

								if (BlockArrays[i + k].Blocks[j + l].GetIsFlammable())
								{
									if (Random.Range(0, 100) > 40)
									{
										BlockArrays[i + k].Blocks[j + l].SetIsOnFire(true);

										UpdateTile(BlockArrays, i + k, j + l);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Uses the front layer's cell mapping; positions outside the grid, or on row or column 0,
	/// always return false.
	/// </summary>
	public bool IsInLiquid(Vector3 Pos, int CurrLiquid)
	{
		bool IsInLiquid = false;

		Vector3Int TilemapPos = TileMapFrontLayer.GetComponent<Tilemap>().WorldToCell(Pos);

		if (TilemapPos.x > 0
			&& TilemapPos.x < Width
			&& TilemapPos.y > 0
			&& TilemapPos.y < Height)
		{
			if (BlockArrays[TilemapPos.x].Blocks[TilemapPos.y].GetBlockType() == CurrLiquid)
			{
				IsInLiquid = true;
			}
		}

		return IsInLiquid;
	}
	/// <summary>
	/// Time.deltaTime is 0 while timeScale is 0, so block sweeps stop during the pause.
	/// </summary>
	private void Update()
	{
		BlockLogicTimer -= Time.deltaTime;
		if (BlockLogicTimer <= 0)
		{
			BlockLogicTimer = 0.2f;
			BlockLogic();
		}

		AllEnemiesSetTimer -= Time.deltaTime;
		if (AllEnemiesSetTimer <= 0)
		{
			AllEnemiesSetTimer = 1f;
		}

		

		// While the ragdoll timer is enabled, Escape is ignored and the menu is forced open, but
		// time keeps running at scale 1.
		if (!(Player.GetComponent<RagdollTimer>().HasEnabledRagdollTimer))
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				IsPauseMenu = !IsPauseMenu;
			}
		}
		else
		{
			IsPauseMenu = true;
		}

		if (IsPauseMenu)
		{
			PauseMenuCanvas.SetActive(true);

			if (!(Player.GetComponent<RagdollTimer>().HasEnabledRagdollTimer))
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}
		else
		{
			Time.timeScale = 1;
			PauseMenuCanvas.SetActive(false);
		}

	}
}
