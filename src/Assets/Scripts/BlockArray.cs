/*
 * Serializable wrapper that holds an array of Block values as one object.
 */
using UnityEngine;

[System.Serializable]
public class BlockArray
{
    public Block[] Blocks;
}
