using UnityEngine;

/// <summary>
/// Direction sign a Yon trigger shows.
/// </summary>
public enum Yons
{
    Left,
    Right,
    Straight,
    Park
}
