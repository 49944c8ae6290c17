/*
 * When the current scene's build index matches a saved target level, opens the pause menu together
 * with the donate panel, unless the player has declined for good. NoThanks and MaybeLater close
 * the panel again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoreChecker : MonoBehaviour {

    Assets._GameAssets.Scripts.LevelManager _levelManager;
    private bool noThanks;
    private int nextLevelToShowAd = 5;

    void Start () {
        _levelManager = FindObjectOfType<Assets._GameAssets.Scripts.LevelManager>();

        if(PlayerPrefs.HasKey("noThanks"))
        {
            noThanks = true;
        }

        if (!noThanks)
        {
            if (PlayerPrefs.HasKey("nextLevelToShowAd"))
            {
                nextLevelToShowAd = PlayerPrefs.GetInt("nextLevelToShowAd");
            }
            int levelIndex = SceneManager.GetActiveScene().buildIndex;
            if (levelIndex == nextLevelToShowAd)
            {
                // The target moves up by ten and is saved, so with the default of 5 the prompt
                // appears at levels 5, 15, 25 and so on.
                nextLevelToShowAd += 10;
                PlayerPrefs.SetInt("nextLevelToShowAd", nextLevelToShowAd);
                _levelManager.MainMenuButtonsShowHide();
                _levelManager.AdsToggle();
            }
        }
	}

    public void NoThanks()
    {
        noThanks = true;
        PlayerPrefs.SetInt("noThanks", 1);
        MaybeLater();
    }

    public void MaybeLater()
    {
        _levelManager.AdsToggle();
    }
}
