/*
 * Connects four buttons to LevelManager actions at Start, using whichever LevelManager
 * FindObjectOfType returns in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

    [SerializeField]
    Button Ads;
    [SerializeField]
    Button Achivement;
    [SerializeField]
    Button Sound;
    [SerializeField]
    Button Leaderboard;

    Assets._GameAssets.Scripts.LevelManager _levelManager;

    private void Start()
    {
        _levelManager = FindObjectOfType<Assets._GameAssets.Scripts.LevelManager>();
        // Each listener calls into the LevelManager found above, so one must exist when Start
        // runs.
        Ads.onClick.AddListener(_levelManager.AdsToggle);
        Achivement.onClick.AddListener(_levelManager.ShowAchivements);
        Sound.onClick.AddListener(_levelManager.AudioToggle);
        Leaderboard.onClick.AddListener(_levelManager.LeaderBoardsToggle);
    }
}
