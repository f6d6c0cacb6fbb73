using UnityEngine;

/// <summary>
/// Kind of a cargo piece. No kinds are used yet.
/// </summary>
public enum CargoType
{
}
