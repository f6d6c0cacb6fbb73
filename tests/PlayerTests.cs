/*
 * Checks that a player read from a new PrefManager starts with the asserted defaults, and that
 * fields changed and saved with SetPlayer match on a later GetPlayer.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest
{
    // Job 31: a new player's defaults, and a player read back the same through the JSON.
    [Fact]
    public void NewPlayerHasDefaultsAndSavedPlayerReadsBackTheSame()
    {
        PrefManager prefs = new GameObject("Prefs").AddComponent<PrefManager>();
        // Read before any SetPlayer call, so the asserts below check the starting values.
        Player player = prefs.GetPlayer();
        Assert.Equal(1000, player.EarnedCoin);
        Assert.Equal(new List<int> { 1 }, player.CompletedLevels);
        Assert.Equal(new List<float> { 100, 100, 100, 100, 100 }, player.HorseLastPower);
        Assert.Empty(player.PlayerHorses);

        player.LastHorsePosition = new Vector3(1, 2, 3);
        player.LastHorseRotation = Quaternion.Euler(0, 90, 0);
        player.LastCargoPositions.Add(new Vector3(4, 5, 6));
        player.LastCargoRotations.Add(Quaternion.Euler(10, 0, 0));
        player.PlayerHorses.Add(2);
        player.HorseLastFatigueTime = new Vector3(0, 3, 20);
        // Saves once, after all edits, so the next GetPlayer must return every changed field.
        prefs.SetPlayer(player);

        Player read = prefs.GetPlayer();
        Assert.Equal(new Vector3(1, 2, 3), read.LastHorsePosition);
        // Compares only the y component, to four decimal places; for Euler(0, 90, 0) that is about
        // 0.7071.
        Assert.Equal(player.LastHorseRotation.y, read.LastHorseRotation.y, 4);
        Assert.Equal(new Vector3(4, 5, 6), read.LastCargoPositions[0]);
        // Compares only the x component, to four decimal places.
        Assert.Equal(player.LastCargoRotations[0].x, read.LastCargoRotations[0].x, 4);
        Assert.Equal(new List<int> { 2 }, read.PlayerHorses);
        Assert.Equal(new Vector3(0, 3, 20), read.HorseLastFatigueTime);
    }
}
