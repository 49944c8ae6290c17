/*
 * Login signs the local user into the active social platform unless the user is already
 * authenticated, and it logs only a successful attempt.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GPG_Manager : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {

    }

    public void Login()
    {
        if (Social.localUser.authenticated)
        {
            return;
        }

        Social.localUser.Authenticate((bool sucess) =>
        {
            if (sucess)
            {
                Debug.Log("Logged In");
            }
            return;
        });
    }
}
