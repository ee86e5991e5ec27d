/*
 * Stores one grid cell's position and type, and derives its hardness and flammability from that
 * type each time SetBlockType runs; the fire flag is set separately through SetIsOnFire and is
 * cleared by every type change.
 */
using UnityEngine;

[System.Serializable]
public class Block
{
    public Vector2Int BlockPos;
    int BlockType; // 0 = air, 1 = soil, 2 = wood, 3 = rock, 4 = water, 5 = sand, 6 = fuel 7 = grauvelt 8 = palisade, 9 = blast, 10 = void, 11 = gold, 12 = lava
    float BlockHardness;
    bool IsFlammable;
    bool IsOnFire;

    public void SetBlockType(int type)
    {
        // All properties are reset before the type checks, so a type with no branch (0, 1, 7, 8 or
        // 10) ends with hardness 0 and is not flammable.
        BlockType = type;
        BlockHardness = 0;
        IsFlammable = false;
        IsOnFire = false;
        if (BlockType == 2)
        {
            BlockHardness = 1;
            IsFlammable = true;
        }
        if (BlockType == 3)
        {
            BlockHardness = 4;
        }
        if (BlockType == 4)
        {
            // Type 4 gets hardness 100, far above the next highest value, which is 4.
            BlockHardness = 100;
        }
        if (BlockType == 5)
        {
            BlockHardness = 1;
        }
        if (BlockType == 6)
        {
            BlockHardness = 2;
            IsFlammable = true;
        }
        if (BlockType == 9)
        {
            BlockHardness = 1;
            IsFlammable = true;
        }
        if (BlockType == 11)
        {
            BlockHardness = 3;
        }
        if (BlockType == 12)
        {
            BlockHardness = 1;
        }
    }

    public float GetBlockHardness()
    {
        return BlockHardness;
    }

    public bool GetIsFlammable()
    {
        return IsFlammable;
    }

    public bool GetIsOnFire()
    {
        return IsOnFire;
    }

    public void SetIsOnFire(bool b)
    {
        IsOnFire = b;
    }

    public int GetBlockType()
    {
        return BlockType;
    }
}
