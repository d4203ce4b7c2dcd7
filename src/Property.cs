/*
 * Holds static build settings and debug switches. The static constructor calls init before any
 * member is first used. With release true, init replaces the debug values with release ones: its
 * own save version, the device language, analytics on, the debug and free/max flags off, and the
 * bundle identifier taken from enIdentifier when enBinary is set.
 */
using UnityEngine;

public static class Property
{
    public static string BundleIdentifier = "jp.brarovik.endanmaku";

    public static bool enBinary = true;
    public static string enIdentifier = "jp.brarovik.endanmaku";

    public static string SAVE_VERSION = "1221";

    public static bool release = true;

    public static SystemLanguage language = SystemLanguage.Japanese;

    public static SystemLanguage targetLanguage = SystemLanguage.Japanese;

    public static int LanguageIndex = 1;

    public static bool analytics = false;

    public static int soundResume = 0;

    public static bool debugMax = true;

    public static bool caveFree = false;
    public static bool excavationFree = false;
    public static bool dinosaurFree = false;
    public static bool allFree = false;
    public static bool fishMax = false;
    public static bool insectMax = false;

    static Property()
    {
        init();
    }

    public static string SaveVersion()
    {
        // Every Data key starts with this prefix, so changing SAVE_VERSION leaves earlier values
        // unread and all reads fall back to defaults.
        return SAVE_VERSION + "_";
    }

    public static void init()
    {
        if (release)
        {
            SAVE_VERSION = "9999";

            language = Application.systemLanguage;
            LanguageIndex = 1;

            analytics = true;

            soundResume = 0;

            debugMax = false;

            caveFree = false;
            excavationFree = false;
            dinosaurFree = false;
            allFree = false;
            fishMax = false;
            insectMax = false;

            if (enBinary)
            {
                BundleIdentifier = enIdentifier;
            }
        }
    }
}
