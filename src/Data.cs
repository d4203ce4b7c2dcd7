/*
 * Keeps the player's saved state in Unity PlayerPrefs: flags, counters, running totals, option
 * switches and timestamps, each under a key prefixed with Property.SaveVersion(), so a different
 * save version starts from defaults. Counters share one pattern: Set clamps its argument and
 * writes it, while Add reads the stored value, adds, clamps and writes back. Running totals are
 * kept as decimal strings and parsed to long. UpdateContinueCount and the daily-present methods
 * compare stored times with the current time, and the daily-present flag itself lives only in a
 * static field. Save flushes pending PlayerPrefs writes to disk.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Data
{
    private const string BOOT_SERVER_TIME = "BootServerTime";


    private const long TotalMaxScore = 999999999;

    public const int MaxHoney = 999999;

    //! 毎日プレゼント出現判定フラグ
    private static bool m_DairyPresentEnable = false;

    public static void Initialize()
    {

    }

    public static void Clear()
    {

    }

    /// <summary>
    /// Prints a log line only when Property.release is false, then flushes every pending
    /// PlayerPrefs write; the result is true in every case.
    /// </summary>
    static public bool Save()
    {
        if (!Property.release)
        {
            Debug.Log("!!!!Save!!!!");
        }

        PlayerPrefs.Save();

        return true;
    }

    static public bool Load()
    {
        return true;
    }

    static public void SetGameInitialize()
    {
        if (GetGameInitialize())
        {
            PlayerPrefs.SetInt(Property.SaveVersion() + "GAME_INIT", 1);
        }
    }

    /// <summary>
    /// Inverted flag: returns true while GAME_INIT is unset or 0, meaning the game has not been
    /// initialized yet; SetGameInitialize above writes 1 only while this is still true, so the flag
    /// moves one way.
    /// </summary>
    static public bool GetGameInitialize()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "GAME_INIT", 0);
        if (val == 0)
        {
            return true;
        }
        return false;
    }

    static public void SetTutorial()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "TUTORIAL_INIT", 1);
    }

    /// <summary>
    /// As with GetGameInitialize, true means SetTutorial has not run yet for this save version;
    /// GetTutorialGame below works the same way with its own key.
    /// </summary>
    static public bool GetTutorial()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "TUTORIAL_INIT", 0);
        if (val == 0)
        {
            return true;
        }
        return false;
    }

    static public void SetTutorialGame()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "TUTORIAL_GAME_INIT", 1);
    }

    static public bool GetTutorialGame()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "TUTORIAL_GAME_INIT", 0);
        if (val == 0)
        {
            return true;
        }
        return false;
    }

    //// 最後に対戦した時間
    static public void SetLastTime(System.DateTime time)
    {
        // Keeps the stored time when it is later than the argument, so the saved time only moves
        // forward. Because GetLastTime falls back to the current time when nothing is stored, a
        // past time passed before any save is dropped.
        DateTime lastTime = GetLastTime();
        if (lastTime > time)
        {
            return;
        }

        // Saved in the round-trip form, so a later change of the device's culture still reads it.
        PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", time.ToString("o"));
    }
    static public DateTime GetLastTime()
    {
        // With no stored value the default is the current time, so elapsed time measured from it
        // starts near zero.
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "LAST_TIME", DateTime.Now.ToString("o"));
        // A time saved in the device's own format by an earlier version is read as before.
        DateTime time;
        // DateTime.Parse uses the current culture and throws FormatException when the text fits
        // neither form.
        return DateTime.TryParseExact(val, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time) ? time : DateTime.Parse(val);
    }

    /// <summary>
    /// Clamps to 0..MaxHoney: -5 stores 0, and 1,200,000 stores 999,999.
    /// </summary>
    static public void SetHoneyCount(int honey)
    {
        if (honey < 0)
        {
            honey = 0;
        }
        if (honey > MaxHoney)
        {
            honey = MaxHoney;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "HONEY_COUNT", honey);
    }

    static public void AddHoneyCount(int honey)
    {
        // The same clamp applies after adding: a stored 999,990 plus 20 gives 1,000,010, which is
        // saved as 999,999; a negative amount subtracts and stops at 0.
        int val = GetHoneyCount();
        val += honey;
        if (val < 0)
        {
            val = 0;
        }
        if (val > MaxHoney)
        {
            val = MaxHoney;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "HONEY_COUNT", val);
    }

    static public int GetHoneyCount()
    {
        return PlayerPrefs.GetInt(Property.SaveVersion() + "HONEY_COUNT", 0);
    }

    /// <summary>
    /// Stage numbers are clamped only at 0; unlike the other counters, there is no upper bound.
    /// </summary>
    static public void SetStageNumber(int number)
    {
        if (number < 0)
        {
            number = 0;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", number);
    }

    static public void AddStageNumber(int number)
    {
        int val = GetStageNumber();
        val += number;
        if (val < 0)
        {
            val = 0;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "STAGE_NUMBER", val);
    }

    static public int GetStageNumber()
    {
        return PlayerPrefs.GetInt(Property.SaveVersion() + "STAGE_NUMBER", 0);
    }

    /// <summary>
    /// Retry tickets, and bombs below, are kept in 0..99: setting 150 stores 99, and adding 5 to 97
    /// stores 99.
    /// </summary>
    static public void SetRetryTicketCount(int retry)
    {
        if (retry < 0)
        {
            retry = 0;
        }
        if (retry > 99)
        {
            retry = 99;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", retry);
    }

    static public void AddRetryTicketCount(int retry)
    {
        int val = GetRetryTicketCount();
        val += retry;
        if (val < 0)
        {
            val = 0;
        }
        if (val > 99)
        {
            val = 99;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", val);
    }

    static public int GetRetryTicketCount()
    {
        return PlayerPrefs.GetInt(Property.SaveVersion() + "RETRY_TICKET_COUNT", 0);
    }

    static public void SetBombCount(int bomb)
    {
        if (bomb < 0)
        {
            bomb = 0;
        }
        if (bomb > 99)
        {
            bomb = 99;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "BOMB_COUNT", bomb);
    }

    static public void AddBombCount(int bomb)
    {
        int val = GetBombCount();
        val += bomb;
        if (val < 0)
        {
            val = 0;
        }
        if (val > 99)
        {
            val = 99;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "BOMB_COUNT", val);
    }

    static public int GetBombCount()
    {
        return PlayerPrefs.GetInt(Property.SaveVersion() + "BOMB_COUNT", 0);
    }

    /// <summary>
    /// The upper bound comes from Main.ContinueMax, so continues stay in 0..Main.ContinueMax;
    /// AddContinueCount applies the same range.
    /// </summary>
    static public void SetContinueCount(int conti)
    {
        if (conti < 0)
        {
            conti = 0;
        }
        if (conti > Main.ContinueMax)
        {
            conti = Main.ContinueMax;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "CONTINUE_COUNT", conti);
    }

    static public void AddContinueCount(int conti)
    {
        int val = GetContinueCount();
        val += conti;
        if (val < 0)
        {
            val = 0;
        }
        if (val > Main.ContinueMax)
        {
            val = Main.ContinueMax;
        }

        PlayerPrefs.SetInt(Property.SaveVersion() + "CONTINUE_COUNT", val);
    }

    static public int GetContinueCount()
    {
        return PlayerPrefs.GetInt(Property.SaveVersion() + "CONTINUE_COUNT", 0);
    }
    /// <summary>
    /// コンティニュー回復
    /// </summary>
    static public void UpdateContinueCount(int minutes, int max)
    {
        /// 経過時間回復
        TimeSpan elapsedTime = DateTime.Now - Data.GetLastTime();
        // Counts whole intervals of the given length since the last stored time. The int cast
        // drops the remainder, so with minutes = 30 and 95 minutes elapsed this is 3.
        int recoveryTiming = (int)(elapsedTime.TotalMinutes / minutes);
        int currentLifeCount = Data.GetContinueCount();

        // Adds every earned continue if the sum stays within max, otherwise only enough to reach
        // max, and nothing when already at max: with max 5, a count of 2 and 3 intervals gives 5,
        // while a count of 4 gets only +1.
        if (recoveryTiming > 0)
        {
            if (currentLifeCount + recoveryTiming <= max)
            {
                AddContinueCount(recoveryTiming);
            }
            else if (currentLifeCount < max)
            {
                AddContinueCount(max - currentLifeCount);
            }

            // The clock restarts at now after a recovery, so the unused part of an interval (5 of
            // the 95 minutes above) is lost.
            Data.SetLastTime(DateTime.Now);
        }
        else if (currentLifeCount >= max)
        {
            // While no full interval has passed and the count is already at max, the clock keeps
            // restarting, so time only accumulates toward recovery while the count is below max.
            Data.SetLastTime(DateTime.Now);
        }
    }

    static public Main.TYPE GetSelectType()
    {
        // Defaults to -1 when never saved; the cast then gives a Main.TYPE value that need not
        // match any named member.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SELECT_TYPE", -1);
        return (Main.TYPE)val;
    }

    static public void SetSelectType(Main.TYPE type)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "SELECT_TYPE", (int)type);
    }

    static public bool CheckUnLockType(Main.TYPE type)
    {
        // One flag per type, keyed by the enum's integer value; any nonzero value counts as
        // unlocked.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "UNLOCK_TYPE_" + (int)type, 0);

        if (val == 0)
        {
            return false;
        }
        return true;
    }

    static public void UnLockType(Main.TYPE type)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "UNLOCK_TYPE_" + (int)type, 1);
    }

    static public Main.LEVEL GetTypeLevel(Main.TYPE type)
    {
        // Types with no saved level read as (Main.LEVEL)0.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "UNLOCK_TYPE_LEVEL_" + (int)type, 0);
        return (Main.LEVEL)val;
    }

    static public void SetTypeLevel(Main.TYPE type, Main.LEVEL level)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "UNLOCK_TYPE_LEVEL_" + (int)type, (int)level);
    }

    //////////////////////// トータルスコア
    static public void AddTotalScore(int score)
    {
        // Reads the total as long, adds, clamps to 0..TotalMaxScore and stores the result as a
        // digit string; the honey, shot-down, dead and bomb totals below follow the same steps
        // under their own keys.
        long val = GetTotalScore();
        val += score;

        if (val < 0)
        {
            val = 0;
        }
        if (val > TotalMaxScore)
        {
            val = TotalMaxScore;
        }

        PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_SCORE", "" + val);
    }

    static public long GetTotalScore()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, which is read as 0; any
        // other text that is not a number makes long.Parse throw.
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_SCORE");
        if (val == string.Empty)
        {
            val = "0";
        }

        return long.Parse(val);
    }

    static public void AddTotalHoney(int honey)
    {
        long val = GetTotalHoney();
        val += honey;

        if (val < 0)
        {
            val = 0;
        }
        if (val > TotalMaxScore)
        {
            val = TotalMaxScore;
        }

        PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_HONEY", "" + val);
    }
    static public long GetTotalHoney()
    {
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_HONEY");
        if (val == string.Empty)
        {
            val = "0";
        }

        return long.Parse(val);
    }

    static public void AddTotalShotDown(int down)
    {
        long val = GetTotalShotDown();
        val += down;

        if (val < 0)
        {
            val = 0;
        }
        if (val > TotalMaxScore)
        {
            val = TotalMaxScore;
        }

        PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_SHOTDOWN", "" + val);
    }
    static public long GetTotalShotDown()
    {
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_SHOTDOWN");
        if (val == string.Empty)
        {
            val = "0";
        }

        return long.Parse(val);
    }

    static public void AddTotalDead(int dead)
    {
        long val = GetTotalDead();
        val += dead;

        if (val < 0)
        {
            val = 0;
        }
        if (val > TotalMaxScore)
        {
            val = TotalMaxScore;
        }

        PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_DEAD", "" + val);
    }
    static public long GetTotalDead()
    {
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_DEAD");
        if (val == string.Empty)
        {
            val = "0";
        }

        return long.Parse(val);
    }

    static public void AddTotalBomb(int bomb)
    {
        long val = GetTotalBomb();
        val += bomb;

        if (val < 0)
        {
            val = 0;
        }
        if (val > TotalMaxScore)
        {
            val = TotalMaxScore;
        }

        PlayerPrefs.SetString(Property.SaveVersion() + "TOTAL_BOMB", "" + val);
    }
    static public long GetTotalBomb()
    {
        string val = PlayerPrefs.GetString(Property.SaveVersion() + "TOTAL_BOMB");
        if (val == string.Empty)
        {
            val = "0";
        }

        return long.Parse(val);
    }


    static public void SetReView()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "REVIEW_CHECK", 1);
    }

    /// <summary>
    /// False until SetReView has stored 1 for this save version.
    /// </summary>
    static public bool GetReView()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "REVIEW_CHECK", 0);
        if (val == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// ディリープレゼントの状況を更新する
    /// </summary>
    public static void UpdateDailyPresentStatus()
    {
        //! 現在の時間を取得
        DateTime currentServerTime = Native.GetApplicationBootTime();

        //! 前回起動時刻の取得
        String preTime = PlayerPrefs.GetString(Property.SaveVersion() + Data.BOOT_SERVER_TIME, String.Empty);

        if (preTime.Equals(string.Empty))
        {
            //! 前回起動時刻が存在しない場合は、
            //! 生成後初回起動なので、ディリープレゼントの出現フラグをONにしておく
            Data.SetDailyPrenset(true);
        }
        else
        {
            DateTime pre_serverTime;
            // Parsed the same way as GetLastTime: the round-trip form first, with a
            // culture-dependent parse as fallback.
            if (!DateTime.TryParseExact(preTime, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out pre_serverTime))
                pre_serverTime = DateTime.Parse(preTime);

            // Compares day, month and year separately and turns the flag on if any one of them is
            // larger: previous Jan 31 and current Feb 1 give Day 1 > 31 false but Month 2 > 1
            // true. Nothing here turns the flag off. This must run before SetDailyPresentStatus
            // overwrites the stored boot time with the current one, or both times would be equal.
            if (currentServerTime.Day > pre_serverTime.Day || currentServerTime.Month > pre_serverTime.Month ||
                currentServerTime.Year > pre_serverTime.Year)
            {
                //! 前回起動日付と今回の日付が異なる場合は
                //! デイリープレゼントの出現フラグをONにしておく
                Data.SetDailyPrenset(true);
            }
        }
    }

    /// <summary>
    /// ディリープレゼントに関する状態を更新する
    /// </summary>
    public static void SetDailyPresentStatus()
    {
        //! 現在の時間を取得
        DateTime currentServerTime = Native.GetApplicationBootTime();

        //! 今回起動時刻を保存しておく
        PlayerPrefs.SetString(Property.SaveVersion() + Data.BOOT_SERVER_TIME,
            currentServerTime.ToString("o"));
        // Flushes at once, so the boot time reaches disk without waiting for Save.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ディリープレゼントの出現フラグを返す
    /// </summary>
    public static bool IsDailyPresent()
    {
        // The flag is held only in memory: it starts false in each process and is never written to
        // PlayerPrefs.
        return m_DairyPresentEnable;
    }

    /// <summary>
    /// ディリープレゼント出現フラグを設定する
    /// </summary>
    /// <param name="enable"></param>
    public static void SetDailyPrenset(bool enable)
    {
        m_DairyPresentEnable = enable;
    }

    static public bool GetPayUser()
    {
        // Only exactly 1 counts; ItemShop sets this after handling a purchase.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "P_USER", 0);

        if (val == 1)
        {
            return true;
        }
        return false;
    }

    static public void SetPayUser()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "P_USER", 1);
    }

    static public bool GetFirstMovie()
    {
        // Same one-way flag pattern as P_USER, under FIRST_MOVIE.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "FIRST_MOVIE", 0);

        if (val == 1)
        {
            return true;
        }
        return false;
    }

    static public void SetFirstMovie()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "FIRST_MOVIE", 1);
    }

    //// OPTION
    static public bool GetBgmEnable()
    {
        // Options default to 1, meaning enabled, when unset. The setters take an int but the
        // getters accept only 1, so storing 2 reads back as disabled; the other option pairs below
        // work the same way.
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "BGM_ENABLE", 1);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
    static public void SetBgmEnable(int val)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "BGM_ENABLE", val);
    }

    static public bool GetEnvEnable()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "ENV_ENABLE", 1);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
    static public void SetEnvEnable(int val)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "ENV_ENABLE", val);
    }

    static public bool GetSEEnable()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SE_ENABLE", 1);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
    static public void SetSEEnable(int val)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "SE_ENABLE", val);
    }

    static public bool GetVibrateEnable()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "VIBRATE_ENABLE", 1);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
    static public void SetVibrateEnable(int val)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "VIBRATE_ENABLE", val);
    }

    static public bool GetScreenLockEnable()
    {
        int val = PlayerPrefs.GetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", 1);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
    static public void SetScreenLockEnable(int val)
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "SCREEN_LOCK_ENABLE", val);
    }
}
