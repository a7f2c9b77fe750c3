/*
 * Holds shared state in static fields that outlive scene loads but are not saved.
 * DailyRewardManager sets adjustTimer and gameStartTime once per run and accumulates difference.
 * GameManager reads TakeToSs, PlayLevel and takeToMm to pick a screen.
 */
using UnityEngine;

public class GameConstants {

    public static int TotalLevels = 16;
    public static int currentLevel ;
    public static bool PlayLevel ;
    public static bool TakeToSs;
    public static bool isWatchVideoLevel;
    public static bool takeToMm;
    public static bool gameJustStarted;
    public static bool levelComplete;
    public static bool levelFailed;
    public static int currentRobot ;
    public static bool addCoins;
    public static int reasonOfFailure;
    public static bool isShowingWarning;
    public static long gameStartTime;
   
    public static System.TimeSpan difference;
    public static bool adjustTimer;
    public static bool unlockNextLevel;
    public static int levelFailCount;
    public static bool isIdleAnim;
    public static bool splash = true;
}
