/*
 * Handles completed purchases. Any of five known product ids sets the bought and noThanks flags,
 * which stops StoreChecker from prompting again, and the donate panel is then toggled.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreManager : MonoBehaviour {

    Assets._GameAssets.Scripts.LevelManager _levelManager;

    void Start () {
        _levelManager = FindObjectOfType<Assets._GameAssets.Scripts.LevelManager>();
	}

    public void OnPurchaseCompleted(Product product)
    {
        if (product != null)
        {
            // Unknown ids change nothing in PlayerPrefs, but the panel is still toggled below for
            // any product that is not null.
            switch (product.definition.id)
            {
                case "price1":
                    PlayerPrefs.SetInt("bought", 1);
                    PlayerPrefs.SetInt("noThanks", 1);
                    break;
                case "price2":
                    PlayerPrefs.SetInt("bought", 1);
                    PlayerPrefs.SetInt("noThanks", 1);
                    break;
                case "price3":
                    PlayerPrefs.SetInt("bought", 1);
                    PlayerPrefs.SetInt("noThanks", 1);
                    break;
                case "price4":
                    PlayerPrefs.SetInt("bought", 1);
                    PlayerPrefs.SetInt("noThanks", 1);
                    break;
                case "price5":
                    PlayerPrefs.SetInt("bought", 1);
                    PlayerPrefs.SetInt("noThanks", 1);
                    break;

            }
            // AdsToggle flips the donate panel, so it closes if it is open when the purchase
            // completes.
            _levelManager.AdsToggle();
        }
    }

}
