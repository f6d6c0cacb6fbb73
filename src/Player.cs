/*
 * Holds the saved game state that PrefManager turns into JSON under one PlayerPrefs key, plus the
 * serializable groups of scene references used by the managers. Horse, cart and tool ownership is
 * kept as lists of integer indices. MarketManager uses those indices both as market button
 * positions and as iCloud key suffixes. The panel classes only group UI references assigned in the
 * Inspector, which GuiManager fields such as _PanelUst, _PanelControls, _PanelMarket and
 * _PanelCoin expose to the other scripts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Player
{

    /// <summary>
    /// These four are public fields, not properties. Newtonsoft serializes them as well, so they
    /// persist with the rest of the record.
    /// </summary>
    public Vector3 LastHorsePosition;
    public Quaternion LastHorseRotation;
    public Vector3 LastCartPosition;
    public Quaternion LastCartRotation;




    /// <summary>
    /// A new player starts with level 1 already in this list.
    /// </summary>
    public List<int> CompletedLevels
    {
        get;
        set;

    }

    public int LevelPlaying
    {
        get;
        set;
    }

    /// <summary>
    /// A new player starts with five entries of 100.
    /// </summary>
    public List<float> HorseLastPower
    {
        get;
        set;

    }
    public Vector3 HorseLastFatigueTime
    {
        get;
        set;

    }

    public DateTime HorseLastFatigueSaveTime
    {
        get;
        set;

    }

    public bool HorseWaiting
    {
        get;
        set;
    }

    public bool GameResuming
    {
        get;
        set;
    }

    /// <summary>
    /// Indices use the same numbering as PlayerHorses and PlayerCarts. Buy sets SelectedCart to the
    /// cart just bought.
    /// </summary>
    public int SelectedHorse
    {
        get;
        set;
    }

    public int SelectedCart
    {
        get;
        set;
    }


    /// <summary>
    /// Starts at 1000 for a new player. It is decreased by Buy and increased by the coin purchase
    /// callback.
    /// </summary>
    public int EarnedCoin
    {
        get;
        set;
    }

    /// <summary>
    /// Each value is an index into PanelMarket.BtnCarts. Buy and the iCloud restore both skip
    /// duplicates.
    /// </summary>
    public List<int> PlayerCarts
    {
        get;
        set;

    }

    public List<int> PlayerHorses
    {
        get;
        set;

    }

    /// <summary>
    /// Buy adds one entry per purchase to the matching list, so the market shows the Count, not the
    /// stored values.
    /// </summary>
    public List<int> PlayerTool1
    {
        get;
        set;

    }

    public List<int> PlayerTool2
    {
        get;
        set;

    }

    public List<int> PlayerTool3
    {
        get;
        set;

    }

    public List<int> PlayerTool4
    {
        get;
        set;

    }

    public List<int> PlayerTool5
    {
        get;
        set;

    }

    public List<Vector3> LastCargoPositions
    {
        get;
        set;

    }

    public List<Quaternion> LastCargoRotations
    {
        get;
        set;

    }



}

/// <summary>
/// A prefab with a start position. The rotation is stored as a Vector3, not a Quaternion.
/// </summary>
[Serializable]
public class HorseObject
{
    public GameObject HorsePrefab;
    public Vector3 StartPosition;
    public Vector3 StartRotation;
}

[Serializable]
public class VehicleObject
{
    public GameObject VehiclePrefab;
    public Vector3 StartPosition;
    public Vector3 StartRotation;
}

[Serializable]
public class CargoObject
{
    public GameObject CargoPrefab;
    public Vector3 StartPosition;
    public Vector3 StartRotation;
}





/// <summary>
/// Yon.Open shows imgYon and swaps its sprite among imgLeft, imgRight, imgStraight and imgPark.
/// </summary>
[Serializable]
public class PanelControls
{
    public UnityEngine.UI.Text lblHizli;
    public UnityEngine.UI.Text lblYavas;
    public UnityEngine.UI.Image imgYon;
    public UnityEngine.UI.Text lblYon;
    public Sprite imgLeft;
    public Sprite imgRight;
    public Sprite imgStraight;
    public Sprite imgPark;
}


/// <summary>
/// Horse writes its Power into SliderYorgunluk. Vagoon sets SliderCargoCount's maximum to the total
/// cargo and its value to the current count.
/// </summary>
[Serializable]
public class PanelUst
{
    public UnityEngine.UI.Text time;
    public UnityEngine.UI.Text txtCargoCount;
    public UnityEngine.UI.Text lblYorgunluk;

    public UnityEngine.UI.Slider SliderCargoCount;
    public UnityEngine.UI.Slider SliderYorgunluk;

    public UnityEngine.UI.Image item3;
    public UnityEngine.UI.Image item4;
    public UnityEngine.UI.Image item5;
}

[Serializable]
public class PanelPause
{
    public UnityEngine.UI.Text lblPauseHeader;
    public UnityEngine.UI.Text lblDevamEt;
    public UnityEngine.UI.Text lblTekrar;
    public UnityEngine.UI.Text lblMarket;
    public UnityEngine.UI.Text lblAnaMenu;


}



[Serializable]
public class PanelLoading
{
}

[Serializable]
public class PanelGameOver
{
    public UnityEngine.UI.Text lblKaybettinHeader;
    public UnityEngine.UI.Text lblBolumler;
    public UnityEngine.UI.Text lblMarket;
    public UnityEngine.UI.Text lblAnaMenu;
    public UnityEngine.UI.Text lblTekrar;
}

[Serializable]
public class PanelGiris
{
    public UnityEngine.UI.Text lblBasla;
    public UnityEngine.UI.Text lblKuyumcu;
    public UnityEngine.UI.Text lblMarket;

}

[Serializable]
public class PanelBolumler
{
    public UnityEngine.UI.Text lblBolumlerHeader;
    public UnityEngine.UI.Text lblGeri;
}

[Serializable]
public class PanelInfo
{
    public UnityEngine.UI.Text lblBilgi;
    public UnityEngine.UI.Text lblTamam;
}

[Serializable]
public class PanelHorseSelect
{
    public UnityEngine.UI.Text lblSatinAlinanAtlar;
    public UnityEngine.UI.Text lblGeri;
    public UnityEngine.UI.Text lblBasla;
    public UnityEngine.UI.Text lblIleri;
}

[Serializable]
public class PanelLevelCompleted
{
    public UnityEngine.UI.Text lblCargoPoint;
    public UnityEngine.UI.Text lblTime;
    public UnityEngine.UI.Text lblLostCargoPoint;
    public UnityEngine.UI.Text lblTotalPoint;

    public UnityEngine.UI.Text lblMarket;
    public UnityEngine.UI.Text lblBolumSec;
    public UnityEngine.UI.Text lblTekrar;
    public UnityEngine.UI.Text lblMenu;

    public UnityEngine.UI.Text txtPuan;
    public UnityEngine.UI.Text txtHeader;
    public UnityEngine.UI.Text txtCargoPoint;
    public UnityEngine.UI.Text txtTime;
    public UnityEngine.UI.Text txtLostCargoPoint;
    public UnityEngine.UI.Text txtTotalPoint;
    public GameObject Buttons;

}

[Serializable]
public class PanelHorseWait
{
    public UnityEngine.UI.Text lblVideoIzle;
    public UnityEngine.UI.Text lblvideoIzleInfo;
    public UnityEngine.UI.Text lblBeklemekIstemiyorum;
    public UnityEngine.UI.Text lblAtiniYoruldu;
    public UnityEngine.UI.Text lbldakikaBekleyin;
    public UnityEngine.UI.Text lblAnaMenu;



    public UnityEngine.UI.Text txtTime;
    public UnityEngine.UI.Text txtItem1;
    public UnityEngine.UI.Text txtItem2;
    public UnityEngine.UI.Text[] ToolNames;
    public GameObject panelKullan;
    public UnityEngine.UI.Text lblKullanContent;
    public UnityEngine.UI.Text lblKullanHeader;
}

/// <summary>
/// MarketManager hides entries of BtnHorses and BtnCarts by owned index, and activates btnRestoreEt
/// only on iPhone. It fills lblSatinAlHeader and lblSatinAlContent from the language list, and
/// writes tool purchase counts into textBuyedTools1 to textBuyedTools5.
/// </summary>
[Serializable]
public class PanelMarket
{
    public GameObject btnRestoreEt;
    public List<GameObject> BtnHorses;
    public List<GameObject> BtnCarts;
    public Sprite imgActive;
    public Sprite imgPasive;
    public UnityEngine.UI.Image btnHorse;
    public UnityEngine.UI.Image btnCart;
    public UnityEngine.UI.Image btnTool;
    public GameObject panelMarket;
    public GameObject panelSatinAl;
    public GameObject panelMarketHorses;
    public GameObject panelMarketCarts;
    public GameObject panelMarketTools;

    public UnityEngine.UI.Text txtCoin;

    public UnityEngine.UI.Text lblHorses;
    public UnityEngine.UI.Text lblCarts;
    public UnityEngine.UI.Text lblTools;
    public UnityEngine.UI.Text lblKraliyetMarketi;
    public UnityEngine.UI.Text lblRestore;

    public UnityEngine.UI.Text lblSatinAl;
    public UnityEngine.UI.Text lblSatinAlContent;
    public UnityEngine.UI.Text lblSatinAlHeader;

    public UnityEngine.UI.Text textBuyedTools1;
    public UnityEngine.UI.Text textBuyedTools2;
    public UnityEngine.UI.Text textBuyedTools3;
    public UnityEngine.UI.Text textBuyedTools4;
    public UnityEngine.UI.Text textBuyedTools5;

    public UnityEngine.UI.Text[] HorseNames;
    public UnityEngine.UI.Text[] CartNames;
    public UnityEngine.UI.Text[] ToolNames;


}

/// <summary>
/// lblConnection shows the billing and iCloud connection messages. The lblPrice labels get fixed
/// strings on iPhone.
/// </summary>
[Serializable]
public class PanelCoin
{
    public UnityEngine.UI.Text txtCoin;
    public UnityEngine.UI.Text lblKuyumcu;
    public UnityEngine.UI.Text lblInfo;
    public UnityEngine.UI.Text lblConnection;

    public UnityEngine.UI.Text lblPrice1;
    public UnityEngine.UI.Text lblPrice2;
    public UnityEngine.UI.Text lblPrice3;
    public UnityEngine.UI.Text lblPrice4;
    public UnityEngine.UI.Text lblPrice5;
}


[Serializable]
public class PanelUyariYetersizAltin
{
    public UnityEngine.UI.Text lblHeader;
    public UnityEngine.UI.Text lblContent;
    public UnityEngine.UI.Text lblKuyumcuyaGit;
}

[Serializable]
public class PanelUyariAtArabasiYok
{
    public UnityEngine.UI.Text lblHeader;
    public UnityEngine.UI.Text lblContent;
    public UnityEngine.UI.Text lblMarketeGit;
}
