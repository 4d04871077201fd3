/*
 * Serializable record of player progress and settings: coins, chosen skin, level, the sound and
 * music toggles, and the last spin time. The private fields carry SerializeField so JsonUtility
 * writes and reads them. DataManager loads the record from playerData.json and saves it back
 * there, while other code changes it through the properties.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
    [SerializeField] private int coinAmount;
    [SerializeField] private int skinId;
    [SerializeField] private int levelId;
    [SerializeField] private bool soundOff;
    [SerializeField] private bool musicOff;
    [SerializeField] private long lastSpinTime;

    /// <summary>
    /// Used when no save file exists, leaving every number at zero and both toggles false.
    /// </summary>
    public PlayerData() { }
    public PlayerData(int coinAmount, int skinId, int levelId, bool soundOff, bool musicOff, long lastSpinTime)
    {
        this.coinAmount = coinAmount;
        this.skinId = skinId;
        this.levelId = levelId;
        this.soundOff = soundOff;
        this.musicOff = musicOff;
        this.lastSpinTime = lastSpinTime;
    }

    public int CoinAmount { get => coinAmount; set => coinAmount = value; }
    public int SkinId { get => skinId; set => skinId = value; }
    public int LevelId { get => levelId; set => levelId = value; }
    public bool SoundOff { get => soundOff; set => soundOff = value; }
    public bool MusicOff { get => musicOff; set => musicOff = value; }
    public long LastSpinTime { get => lastSpinTime; set => lastSpinTime = value; }
}
