/*
 * Serializable class holding a private BlockArray field named b.
 */
using UnityEngine;

[System.Serializable]
public class SaveInformationClass
{
    BlockArray b;
}
