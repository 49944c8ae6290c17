/*
 * While a level is playing, horizontal mouse drags turn this object. The arrow keys rotate the
 * child at _floorCounter + 1 by 15 degrees, both in the level prefab and in this object's own
 * children.
 */
using UnityEngine;

public class GameControls : MonoBehaviour
{
    public float RotateSpeed;

    [Header("PERMANENT CHANGE WITH ARROW KEYS!!!")]
    GameObject CurrentLevelPREFAB;

    private float _lastMouseXPos;
    private float _currentMouseXPos;
    private float _diff;

    SpriteRenderer _spriteRend;
    bool _padImpacting;
    float _impactTime;
    float _time;
    Assets._GameAssets.Scripts.GameManager _gameManager;
    BallController _ballController;

    private void Start()
    {
        Application.targetFrameRate = 60;
        _gameManager = FindObjectOfType<Assets._GameAssets.Scripts.GameManager>();
        _ballController = FindObjectOfType<BallController>();

        if (!Assets._GameAssets.Scripts.GameManager.instance._randomLevelOn)
        {
            // Scene build index 1 maps to LevelsPrefabs[0]. In random levels no prefab is picked,
            // so the arrow-key path stays off.
            CurrentLevelPREFAB = Assets._GameAssets.Scripts.GameManager.instance.LevelsPrefabs[UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1];
        }
    }
   

    private void LateUpdate()
    {
        if (!_gameManager.IsPlaying)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // X is divided by screen width, so a drag turns the same at any resolution. Taking it
            // on press keeps a new drag from jumping.
            _lastMouseXPos = Input.mousePosition.x / Screen.width;
        }

        if (Input.GetMouseButton(0))
        {
            _currentMouseXPos = Input.mousePosition.x / Screen.width;
            // Moving left gives a positive diff. For example, 0.6 to 0.5 with RotateSpeed 300
            // turns 30 degrees, and any leftward step clears CompleteLevelRotatingRight.
            _diff = _lastMouseXPos - _currentMouseXPos;
            if (_diff > 0)
            {
                PlayerPrefs.SetInt("CompleteLevelRotatingRight", 0);
            }

            transform.Rotate(0, _diff * RotateSpeed, 0);
            _lastMouseXPos = _currentMouseXPos;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
        {


            // The bound check keeps GetChild in range. The same index is used on the prefab and on
            // this transform, so both must order floors alike.
            if (CurrentLevelPREFAB != null && _ballController._floorCounter + 1 < CurrentLevelPREFAB.transform.childCount)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    Debug.Log("Child " + CurrentLevelPREFAB.transform.GetChild(_ballController._floorCounter + 1).name);
                    CurrentLevelPREFAB.transform.GetChild(_ballController._floorCounter + 1).Rotate(0, 15, 0);
                    transform.GetChild(_ballController._floorCounter + 1).Rotate(0, 15, 0);
                }
                else
                {
                    CurrentLevelPREFAB.transform.GetChild(_ballController._floorCounter + 1).Rotate(0, -15, 0);
                    transform.GetChild(_ballController._floorCounter + 1).Rotate(0, -15, 0);
                }
            }
        }

    }
}
