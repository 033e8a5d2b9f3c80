/*
 * Reports an achievement as fully complete to the social platform and logs the outcome; callers
 * reach it through a static instance that each Awake overwrites.
 */
using UnityEngine;

// Reports achievements to the signed-in user's social platform.
public class CAchievementManager : MonoBehaviour {
    public static CAchievementManager instance;

    void Awake() {
        instance = this;
    }

    public void UnlockAchievement(string achievementId) {
        // Progress 100 marks the achievement as complete; the callback only logs, so a failed
        // report is not retried.
        Social.ReportProgress(achievementId, 100, ok => Debug.Log("Achievement [" + achievementId + "] " + (ok ? "unlocked" : "not reported")));
    }
}
