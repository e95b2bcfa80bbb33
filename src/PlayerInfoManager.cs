/*
 * Persistent singleton for local player progress. Gold, progress level and per-stage clear ranks
 * are kept in arrays with one slot per difficulty, and the current difficultyMode picks which slot
 * the gold, progressLevel and clear-rank accessors use. Awake resets playCount and loads
 * everything from PlayerPrefs. SaveData writes it back under the same keys, so values changed in
 * between are not stored unless SaveData runs. The music and sound flags read and write
 * PlayerPrefs directly.
 */
using UnityEngine;

public class PlayerInfoManager : UnitySingletonPersistent<PlayerInfoManager>
{
    [HideInInspector]
    public int assetVersion;

    [HideInInspector]
    public DifficultyMode difficultyMode = DifficultyMode.Normal;

    [HideInInspector]
    public int playCount = 0;

    int _selectedLevel = 1;
    /// <summary>
    /// These are start values, and LoadData replaces them. A zero in the VeryHard slot is what
    /// IsHardLocked reports as locked.
    /// </summary>
    int[] _progressLevels = new int[] { 1, 1, 0 };

    public long usn { get; set; }

    /// <summary>
    /// Switching difficultyMode changes which of the three gold slots this reads and writes.
    /// </summary>
    public int gold
    {
        get { return _gold[(int)difficultyMode]; }
        set { _gold[(int)difficultyMode] = value; }
    }
    int[] _gold = new int[3];

    /// <summary>
    /// Any stored value above 0 counts as on, and a missing key defaults to 1, so both flags start
    /// on.
    /// </summary>
    public bool musicOn { get { return PlayerPrefs.GetInt("musicOn", 1) > 0 ? true : false; } set { PlayerPrefs.SetInt("musicOn", value ? 1 : 0); } }
    public bool soundOn { get { return PlayerPrefs.GetInt("soundOn", 1) > 0 ? true : false; } set { PlayerPrefs.SetInt("soundOn", value ? 1 : 0); } }

    public int selectedLevel { get { return _selectedLevel; } set { _selectedLevel = value; } }
    public int progressLevel
    {
        get { return _progressLevels[(int)difficultyMode]; }
        set { _progressLevels[(int)difficultyMode] = value; }
    }

    public int __progressLevel
    {
        // Scans the current difficulty's row for the first stage still at -1 and returns its index
        // plus one. Example: with stages 0 and 1 ranked and stage 2 at -1, it gives 3. With all
        // 100 stages ranked, it returns 101.
        get
        {
            int __progressLevel = 0;
            for (; __progressLevel < clearRanks.GetLength(1); __progressLevel++)
            {
                if (clearRanks[(int)difficultyMode, __progressLevel] == -1)
                {
                    return __progressLevel + 1;
                }
            }

            return __progressLevel + 1;
        }
    }

    /// <summary>
    /// Three difficulty rows of 100 stages each. A value of -1 means no rank was ever stored for
    /// that stage.
    /// </summary>
    int[,] clearRanks = new int[3, 100];

    public override void Awake()
    {
        dontDestroyOnLoad = true;
        base.Awake();

        playCount = 0;
        LoadData();
    }

    public int GetClearRank(int stageId)
    {
        // stageId must be 0 to 99, or the array access throws IndexOutOfRangeException.
        // SetClearRank has the same range.
        return clearRanks[(int)difficultyMode, stageId];
    }

    public void SetClearRank(int stageId, int rank)
    {
        clearRanks[(int)difficultyMode, stageId] = rank;
    }

    public bool IsHardLocked()
    {
        // Checks the VeryHard slot even though the method is named for Hard. UnlockHardMode sets
        // that slot to 1.
        return _progressLevels[(int)DifficultyMode.VeryHard] == 0;
    }

    public void UnlockHardMode()
    {
        _progressLevels[(int)DifficultyMode.VeryHard] = 1;
    }

    /// <summary>
    /// Writes gold and progress for the three modes, the current difficulty and 300 clear-rank
    /// keys. PlayerPrefs.Save is not called here, so flushing is left to Unity.
    /// </summary>
    public void SaveData()
    {
        // 유저 기본 정보.
        PlayerPrefs.SetInt("Gold0", _gold[(int)DifficultyMode.Normal]);
        PlayerPrefs.SetInt("Gold1", _gold[(int)DifficultyMode.Hard]);
        PlayerPrefs.SetInt("Gold2", _gold[(int)DifficultyMode.VeryHard]);

        PlayerPrefs.SetInt("ProgressLevel0", _progressLevels[(int)DifficultyMode.Normal]);
        PlayerPrefs.SetInt("ProgressLevel1", _progressLevels[(int)DifficultyMode.Hard]);
        PlayerPrefs.SetInt("ProgressLevel2", _progressLevels[(int)DifficultyMode.VeryHard]);
        PlayerPrefs.SetInt("DifficultyMode", (int)difficultyMode);

        for (int i = 0; i < clearRanks.GetLength(0); ++i)
        {
            for (int j = 0; j < clearRanks.GetLength(1); ++j)
            {
                string key = string.Format("ClearRank{0}_{1}", i, j);
                PlayerPrefs.SetInt(key, clearRanks[i, j]);
            }
        }
    }

    public void LoadData()
    {
        _gold[(int)DifficultyMode.Normal] = PlayerPrefs.GetInt("Gold0", 0);
        _gold[(int)DifficultyMode.Hard] = PlayerPrefs.GetInt("Gold1", 0);
        _gold[(int)DifficultyMode.VeryHard] = PlayerPrefs.GetInt("Gold2", 0);

        // When no difficulty was ever saved, play starts in Hard.
        difficultyMode = (DifficultyMode)PlayerPrefs.GetInt("DifficultyMode", (int)DifficultyMode.Hard);
        _progressLevels[(int)DifficultyMode.Normal] = PlayerPrefs.GetInt("ProgressLevel0", 1);
        _progressLevels[(int)DifficultyMode.Hard] = PlayerPrefs.GetInt("ProgressLevel1", 1);
        // VeryHard progress defaults to 0, so it stays locked on a first run.
        _progressLevels[(int)DifficultyMode.VeryHard] = PlayerPrefs.GetInt("ProgressLevel2", 0);

        // 레벨 정보.
        for (int i = 0; i < clearRanks.GetLength(0); ++i)
        {
            for (int j = 0; j < clearRanks.GetLength(1); ++j)
            {
                string key = string.Format("ClearRank{0}_{1}", i, j);
                // Stages with no saved key load as -1, which __progressLevel treats as not yet
                // ranked.
                clearRanks[i, j] = PlayerPrefs.GetInt(key, -1);
            }
        }
    }

    public override string ToString()
    {
        return string.Format("USN: {0}", usn);
    }
}
