/*
 * Turns game events into achievement unlocks: gameplay code reports an event type and a number,
 * and CheckAchievementUnlock maps that pair to one fixed achievement ID string, which it passes
 * with the value 100 to UIScript.Instance.Unlock. The component registers itself as a static
 * singleton in Awake, so it must be in the scene and awake before BallController or any other
 * caller reaches Instance. No progress is stored here. Callers keep their own counters and records
 * in PlayerPrefs and pass the current value, and this class only decides whether that value
 * matches a threshold.
 */
using UnityEngine;

/// <summary>
/// Holds no state besides the static Instance, so every decision comes from the arguments of a
/// single call.
/// </summary>
public class AchievementsControler : MonoBehaviour {

    /// <summary>
    /// Set in Awake and never cleared here; if two of these components wake in one scene, the later
    /// one replaces the earlier as the target of every call.
    /// </summary>
    public static AchievementsControler Instance { get; private set; }

    /// <summary>
    /// Member order sets the integer values. Each member is handled by its own case in
    /// CheckAchievementUnlock, so a new member unlocks nothing until a case with an ID is added for
    /// it.
    /// </summary>
    public enum AchievementsTypes {
        /// <summary>
        /// Complete X Levels
        /// X in [5] or reach new X
        /// </summary>
        CompleteXLevels,

        /// <summary>
        /// Reach X score points
        /// X in [2500] or reach new X
        /// </summary>
        ReachXPoints,

        /// <summary>
        /// Break X rings
        /// X in [100] or reach new X
        /// </summary>
        BreakXRings,

        /// <summary>
        /// X combo, all time
        /// X in [2] or reach new X
        /// </summary>
        XCombo,

        /// <summary>
        /// X combo in single level
        /// X in [2] or reach new X
        /// </summary>
        XCombosSingleLevel,

        /// <summary>
        /// Resume X times after losing
        /// X [5]
        /// </summary>
        ResumeXTimesAfterLosing,

        /// <summary>
        /// Play same level X times
        /// X [10]
        /// </summary>
        PlaySameLevelXTimes,

        /// <summary>
        /// Smash one mound of rings X times
        /// X [5]
        /// </summary>
        SmashXRedZones,

        /// <summary>
        /// Complete level with no time boosters
        /// </summary>
        CompleteLevelNoTimeBuster,

        /// <summary>
        /// Win after losing once during the last 5 seconds of the level
        /// </summary>
        WinLast5Seconds,

        /// <summary>
        /// Win after losing once during the first 30 seconds of the level
        /// </summary>
        WinFirst30Seconds,

        /// <summary>
        /// Complete any level in one try
        /// </summary>
        CompleteLevelInOneTry,

        /// <summary>
        /// Catch all time boosters in a single level
        /// </summary>
        CatchAllTimeBoosters,

        /// <summary>
        /// Complete a level without rotating left.
        /// </summary>
        CompleteLevelRotateOnlyRight,

        /// <summary>
        /// Lose 3 times on the last 3 rings
        /// </summary>
        LoseOnLast3Rings,

        /// <summary>
        /// Lose 5 times on the first 5 rings
        /// </summary>
        LoseOnFirst5Rings,

        /// <summary>
        /// Play X days in a row
        /// X in [2, 3, 5, 10, 20]
        /// </summary>
        PlayXDaysInARow,
    }

    /// <summary>
    /// Registering in Awake rather than Start makes Instance available to the Start methods of
    /// other scripts on objects loaded with the scene.
    /// </summary>
    private void Awake() {
        Instance = this;
    }

    /// <summary>
    /// checks if certain achievements can be unlocked (if the target has been achieved).
    /// </summary>
    /// <param name="achType"></param>
    /// <param name="x"> Possibly end of range in achievement name or actual value to compare. </param>
    public void CheckAchievementUnlock(AchievementsTypes achType, int x) {

        // Each call reaches at most one Unlock. x is read only by the counted types; the one-off
        // types further down ignore it, so the 100 that BallController passes for
        // CompleteLevelNoTimeBuster has no effect.
        switch (achType) {
            case AchievementsTypes.CompleteXLevels:
                // Thresholds here are exact matches: x = 25 unlocks ID_01 alone, and x = 26
                // unlocks nothing. This works only if the caller reports the count each time it
                // rises by one, so no threshold is stepped over.
                switch (x) {
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_00", 100);
                        break;
                    case 25:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_01", 100);
                        break;
                    case 50:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_02", 100);
                        break;
                    case 100:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_03", 100);
                        break;
                    case 250:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_04", 100);
                        break;
                    case 500:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_05", 100);
                        break;
                    case 1000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_06", 100);
                        break;
                    case 2500:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_07", 100);
                        break;
                    case 5000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_08", 100);
                        break;
                    case 10000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_09", 100);
                        break;
                    case 25000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_10", 100);
                        break;
                }
                break;
            case AchievementsTypes.ReachXPoints:
                // Unlike the exact matches, score uses half-open bands, so one call unlocks only
                // the band x falls in. For example, x = 8000 gives ID_13 but not ID_11 or ID_12,
                // and anything under 2500 unlocks nothing. A band the score jumps past between
                // calls never fires through this path.
                if (x >= 2500 && x < 5000) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_11", 100);
                } else if (x >= 5000 && x < 7500) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_12", 100);
                } else if (x >= 7500 && x < 10000) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_13", 100);
                } else if (x >= 10000 && x < 15000) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_14", 100);
                } else if (x >= 15000 && x < 50000) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_15", 100);
                } else if (x >= 50000) {
                    UIScript.Instance.Unlock("ACHIEVEMENT_ID_16", 100);
                }
                break;
            case AchievementsTypes.BreakXRings:
                // BallController calls this after each increment of the all-time broken-ring count
                // in PlayerPrefs. The count therefore passes through every integer, and each of
                // these ten thresholds is met on the call that reaches it.
                switch (x) {
                    case 100:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_17", 100);
                        break;
                    case 250:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_18", 100);
                        break;
                    case 500:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_19", 100);
                        break;
                    case 1000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_20", 100);
                        break;
                    case 2500:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_21", 100);
                        break;
                    case 5000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_22", 100);
                        break;
                    case 10000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_23", 100);
                        break;
                    case 25000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_24", 100);
                        break;
                    case 50000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_25", 100);
                        break;
                    case 100000:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_26", 100);
                        break;
                }
                break;
            case AchievementsTypes.XCombo:
                // BallController reports a new all-time combo only when the current run beats the
                // stored record. Runs grow by one hole at a time, so the record climbs 2, 3, 4, 5
                // in turn and meets each case; combos of 6 or more unlock nothing further.
                switch (x) {
                    case 2:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_27", 100);
                        break;
                    case 3:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_28", 100);
                        break;
                    case 4:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_29", 100);
                        break;
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_30", 100);
                        break;
                }
                break;
            case AchievementsTypes.XCombosSingleLevel:
                // Fed by BallController's fire-ball smash counter, which also reports only values
                // above the stored single-level record and rises by one per smash.
                switch (x) {
                    case 2:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_31", 100);
                        break;
                    case 3:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_32", 100);
                        break;
                    case 4:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_33", 100);
                        break;
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_34", 100);
                        break;
                }
                break;
            case AchievementsTypes.ResumeXTimesAfterLosing:
                // Any count other than 5, 10, 25, 50 or 100, including counts past 100, leaves the
                // call with no effect.
                switch (x) {
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_35", 100);
                        break;
                    case 10:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_36", 100);
                        break;
                    case 25:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_37", 100);
                        break;
                    case 50:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_38", 100);
                        break;
                    case 100:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_39", 100);
                        break;
                }
                break;
            case AchievementsTypes.PlaySameLevelXTimes:
                // Only the three exact values 10, 20 and 30 unlock anything for this type.
                switch (x) {
                    case 10:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_40", 100);
                        break;
                    case 20:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_41", 100);
                        break;
                    case 30:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_42", 100);
                        break;
                }
                break;
            case AchievementsTypes.SmashXRedZones:
                switch (x) {
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_43", 100);
                        break;
                    case 10:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_44", 100);
                        break;
                    case 25:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_45", 100);
                        break;
                    case 50:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_46", 100);
                        break;
                }
                break;
            // From here through LoseOnFirst5Rings, each type maps to one ID with no condition. The
            // caller must already have checked that the event happened and must guard against
            // repeats itself, as BallController does with its AllTimeFinishWithoutTimeBooster
            // flag.
            case AchievementsTypes.CompleteLevelNoTimeBuster:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_47", 100);
                break;
            case AchievementsTypes.WinLast5Seconds:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_48", 100);
                break;
            case AchievementsTypes.WinFirst30Seconds:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_49", 100);
                break;
            case AchievementsTypes.CompleteLevelInOneTry:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_50", 100);
                break;
            case AchievementsTypes.CatchAllTimeBoosters:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_51", 100);
                break;
            case AchievementsTypes.CompleteLevelRotateOnlyRight:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_52", 100);
                break;
            case AchievementsTypes.LoseOnLast3Rings:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_53", 100);
                break;
            case AchievementsTypes.LoseOnFirst5Rings:
                UIScript.Instance.Unlock("ACHIEVEMENT_ID_54", 100);
                break;
            case AchievementsTypes.PlayXDaysInARow:
                // Streak values are matched exactly, so a streak reported as 4 and then 6, with no
                // call at 5, never unlocks ID_57.
                switch (x) {
                    case 2:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_55", 100);
                        break;
                    case 3:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_56", 100);
                        break;
                    case 5:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_57", 100);
                        break;
                    case 10:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_58", 100);
                        break;
                    case 20:
                        UIScript.Instance.Unlock("ACHIEVEMENT_ID_59", 100);
                        break;
                }
                break;
        }
    }
}
