using UnityEngine;

/// <summary>
/// Effects that AudioManager.playSoundEffect can play.
/// </summary>
public enum SoundEffects
{
    HorseWhinnyEffect,
    WaitEffect,
    GameOverSoundEffect,
    CoinBuyEffect,
    LevelCompletedEffect,
    HorseWalkingEffect,
    SuccessEffect
}
