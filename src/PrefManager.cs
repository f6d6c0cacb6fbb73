/*
 * Saves and loads the single Player record as JSON under the PlayerPrefs key "player", creating a
 * default record the first time it is read.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

public class PrefManager : MonoBehaviour
{

    InputManager input;


    public void Start()
    {



    }

    //object reading stored as string format
    public Player GetPlayer()
    {
        // Every call deserializes anew, so callers get their own copy and must pass it to
        // SetPlayer to keep changes.
        string app = PlayerPrefs.GetString("player", String.Empty);

        //if this is the first time to read
        if (string.IsNullOrEmpty(app))
        {
            // Defaults: 1000 coins, level 1 completed, no horses, carts or tools, and five power
            // entries of 100.
            Player newPlayer = new Player
            {
                CompletedLevels = new List<int>(),
                HorseLastPower = new List<float>(),
                HorseLastFatigueTime = new Vector3(0, 0, 0),
                HorseLastFatigueSaveTime = DateTime.Now,
                HorseWaiting = false,
                GameResuming = false,
                EarnedCoin = 1000,
                PlayerCarts = new List<int>(),
                PlayerHorses = new List<int>(),
                PlayerTool1 = new List<int>(),
                PlayerTool2 = new List<int>(),
                PlayerTool3 = new List<int>(),
                PlayerTool4 = new List<int>(),
                PlayerTool5 = new List<int>(),
                LastCargoPositions=new List<Vector3>(),
                LastCargoRotations = new List<Quaternion>(),
                LastHorsePosition = new Vector3(0, 0, 0),
                LastHorseRotation = Quaternion.identity,
                LastCartPosition = new Vector3(0, 0, 0),
                LastCartRotation = Quaternion.identity
            };

            newPlayer.CompletedLevels.Add(1);

            newPlayer.HorseLastPower.Add(100);
            newPlayer.HorseLastPower.Add(100);
            newPlayer.HorseLastPower.Add(100);
            newPlayer.HorseLastPower.Add(100);
            newPlayer.HorseLastPower.Add(100);

            // The default is saved and read back, so both paths return an object built from the
            // same stored JSON.
            SetPlayer(newPlayer);
            app = PlayerPrefs.GetString("player", String.Empty);
        }

        return JsonConvert.DeserializeObject<Player>(app);
    }


    //Added as string by serializing object
    public void SetPlayer(Player player)
    {

        // Overwrites the whole record, so a stale copy saved later replaces newer changes.
        var output = JsonConvert.SerializeObject(player);
        PlayerPrefs.SetString("player", output);

    }
}
