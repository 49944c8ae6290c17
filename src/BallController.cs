/*
 * Drives the bouncing ball through its trigger collisions. Landing on a Board snaps the ball to
 * the board's top and relaunches it with a fixed upward impulse; passing a FloorHole scores and
 * extends a combo; a Red part fails the level; a BlueCube adds time; LevelEnd finishes the level.
 * Three or more holes in a row arm a fire ball, and the next board landing then smashes that
 * board's grandparent object. Glass effects, cube effects and decals come from queues filled in
 * Start and reused in turn. Lifetime counters and records live in PlayerPrefs and are reported to
 * AchievementsControler.
 */
using Assets._GameAssets.Scripts;
using System.Collections;
using UnityEngine;

public class BallController : MonoBehaviour
{
    public float JumpForce;
    /// <summary>
    /// Incremented once for each hole passed and each fire-ball smash; only Start resets it.
    /// </summary>
    [HideInInspector]
    public int _floorCounter;
    public int BrokenFloorPointsGain;
    public GameObject Level;

    [Header("Break Decals")]
    public GameObject[] BreakDecals;

    public int SizeOfBreakDecalsPool;

    /// <summary>
    /// BrokenGlass is replaced in Start by every object tagged BrokenGlass, so anything assigned to
    /// it before then is discarded.
    /// </summary>
    [Header("Broken Prefabs")]
    [HideInInspector]
    public GameObject[] BrokenGlass;
    /// <summary>
    /// Used as given to build the cube pool, which needs at least one object because each blue-cube
    /// hit dequeues from it.
    /// </summary>
    public GameObject[] BrokenCubes;

    [Header("Ball Squashing")]
    public Transform BallTransformMesh;
    /// <summary>
    /// Target local scale for the squash; the mesh moves toward it and then back to its starting
    /// scale.
    /// </summary>
    public Vector3 BallSquashingSize;

    [Header("Other")]
    public Material FireBallMaterial;

    private Vector3 _ballStartingSize;

    private enum BallSquashingStates { Idle, Squashing, Unsquashing }

    private float _ballSizeY;
    private Rigidbody _ballRigidbody;
    private bool _bounceForbidden;
    private float _bounceForbiddenTimeStamp;
    private float _cameraFollowTimeStamp;
    /// <summary>
    /// Set to 0.2 s in Start. For that long after a bounce, further Board triggers are ignored, so
    /// the ball cannot bounce twice off the same board.
    /// </summary>
    private float _bounceForbiddenTimer;
    private bool _holeTriggered;
    private Queue _breakDecalsPool;
    private bool _followCamera = true;
    private float _cameraFollowTimer = 1f;
    private CameraController _camera;
    private Vector3 _lowestPosition;
    private AudioSource _ballAudio;
    private Queue _brokenGlassPool;
    private Queue _brokenCubesPool;
    private bool _ballJumping;
    private BallSquashingStates _ballSquashingState;
    /// <summary>
    /// Holes passed in a row since the last board landing, red hit, cube pick-up or level end; it
    /// selects the score multiplier and arms the fire ball.
    /// </summary>
    private int _continualFloorBroken;
    private AudioManager _audioManager;
    private bool _fireBall;
    private bool _paused;
    private bool _pausedCritical;
    /// <summary>
    /// Counts fire-ball smashes in this level and is compared with the stored single-level record;
    /// only Start resets it.
    /// </summary>
    private int _highestComboInSigleLevel;
    private bool _timeBoosterUsed;

    private void Start()
    {
        _highestComboInSigleLevel = 0;
        BrokenGlass = GameObject.FindGameObjectsWithTag("BrokenGlass");
        _floorCounter = 0;
        _ballStartingSize = transform.Find("SphereMesh").localScale;
        // Requires the main camera to have a parent with a child named AudioSources that carries
        // an AudioManager.
        _audioManager = Camera.main.transform.parent.Find("AudioSources").GetComponent<AudioManager>();
        _ballSquashingState = BallSquashingStates.Idle;
        _ballJumping = true;
        // World-space height of the ball mesh, used to rest the ball on a board and to place the
        // decal under it.
        _ballSizeY = transform.Find("SphereMesh").GetComponent<MeshRenderer>().bounds.size.y;
        _ballRigidbody = GetComponent<Rigidbody>();
        _camera = Camera.main.GetComponent<CameraController>();
        _bounceForbiddenTimer = 0.2f;
        _breakDecalsPool = new Queue();
        CreateBreakDecalsPool();
        _lowestPosition = transform.position;
        _cameraFollowTimeStamp = Time.time;
        _ballAudio = GetComponent<AudioSource>();
        _brokenGlassPool = new Queue();
        CreateBrokenGlassPool();
        _brokenCubesPool = new Queue();
        CreateBrokenCubesPool();
        _continualFloorBroken = 0;
    }

    private void Update()
    {
        if (_bounceForbidden && Time.time - _bounceForbiddenTimeStamp > _bounceForbiddenTimer)
        {
            _bounceForbidden = false;
        }
        if (Time.time - _cameraFollowTimeStamp > _cameraFollowTimer)
        {
            _followCamera = true;
        }
        // The camera target is the lowest point reached so far, so the camera only moves down. A
        // bounce from y 10 up to 12 leaves the target at 10, and a fall to 8 moves it to 8. While
        // following is off, the lowest point is still recorded but the camera is not moved.
        if (_lowestPosition.y > transform.position.y)
        {
            _lowestPosition = transform.position;
            if (_followCamera)
            {
                _lowestPosition = _camera.TargetPosition = transform.position;
            }
        }
        if (_ballSquashingState != BallSquashingStates.Idle)
        {
            if (_ballSquashingState == BallSquashingStates.Squashing)
            {
                // MoveTowards moves at most 0.4 units per frame and lands exactly on the target
                // once within that step, so the equality check ends each phase. The state goes
                // Squashing, then Unsquashing, then Idle.
                BallTransformMesh.localScale = Vector3.MoveTowards(BallTransformMesh.localScale, BallSquashingSize, 0.4f);
                if (BallTransformMesh.localScale == BallSquashingSize)
                {
                    _ballSquashingState = BallSquashingStates.Unsquashing;
                }
            }
            if (_ballSquashingState == BallSquashingStates.Unsquashing)
            {
                BallTransformMesh.localScale = Vector3.MoveTowards(BallTransformMesh.localScale, _ballStartingSize, 0.4f);
                if (BallTransformMesh.localScale == _ballStartingSize)
                {
                    _ballSquashingState = BallSquashingStates.Idle;
                }
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Each check tests a different tag, so one trigger runs at most one branch. Red and
        // BlueCube are ignored while the fire ball is armed.
        if (other.gameObject.tag == "Red" && !_fireBall)
        {
            _ballJumping = false;
            // A kinematic body stops moving and falling; ContinueGameResetFlags restores this and
            // the two flags cleared with it.
            _ballRigidbody.isKinematic = true;
            _followCamera = false;
            Level.GetComponent<LevelManager>().LevelFailed(other.transform.parent.gameObject);
            _continualFloorBroken = 0;
        }
        if (other.gameObject.tag == "BlueCube" && !_fireBall)
        {
            // A cube pick-up clears this preference and, through _timeBoosterUsed, blocks the
            // no-booster check at LevelEnd; it also counts down the cubes left in the level.
            PlayerPrefs.SetInt("CompleteLevelWithNoTimeBoosters", 0);
            PlayerPrefs.SetInt("TotalBlueCubesInLevel", PlayerPrefs.GetInt("TotalBlueCubesInLevel") - 1);
            _audioManager.PlayOneShotTest(SoundTypes.CubeCollect);
            GameObject temp = _brokenCubesPool.Dequeue() as GameObject;
            temp.GetComponent<BreakingGlass>().BreakCube(other.transform.position);
            _brokenCubesPool.Enqueue(temp);
            // The cube is moved to a fixed point at y 32 rather than destroyed.
            other.transform.position = new Vector3(0, 32, 0);
            Level.GetComponent<LevelManager>().AddTime(3f);
            _continualFloorBroken = 0;
            _timeBoosterUsed = true;
        }
        // _ballJumping is false after a pause, a failure or the level end, which blocks bounces
        // until it is set again.
        if (other.gameObject.tag == "Board" && !_bounceForbidden && _ballJumping)
        {
            _audioManager.PlayOneShotTest((SoundTypes)Random.Range(0, 5));
            // Rests the ball on the board's top: board centre y plus half the board's height plus
            // half the ball's height. For a board at y 2, 0.5 high, and a ball 1 high, this gives
            // 2.75.
            _ballRigidbody.position = new Vector3(transform.position.x, other.transform.position.y + other.gameObject.GetComponent<Collider>().bounds.size.y / 2f + _ballSizeY / 2, transform.position.z);
            // Zeroing the velocity before the impulse gives every bounce the same height, whatever
            // speed the ball fell at.
            _ballRigidbody.velocity = Vector3.zero;
            _ballRigidbody.AddForce(Vector3.up * JumpForce, ForceMode.Impulse);
            _bounceForbidden = true;
            _bounceForbiddenTimeStamp = Time.time;
            // The decal sits just above the board surface.
            MoveBreakDecal(_ballRigidbody.position + new Vector3(0f, -_ballSizeY / 2f + 0.01f, 0f), other.gameObject);
            _ballSquashingState = BallSquashingStates.Squashing;
            // A board landing ends the combo.
            _continualFloorBroken = 0;
            if (_fireBall)
            {
                _highestComboInSigleLevel++;
                if (_highestComboInSigleLevel > PlayerPrefs.GetInt("AllTimeHighestComboInSigleLevel"))
                {
                    PlayerPrefs.SetInt("AllTimeHighestComboInSigleLevel", _highestComboInSigleLevel);
                    AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.XCombosSingleLevel, PlayerPrefs.GetInt("AllTimeHighestComboInSigleLevel"));
                }
                FireBallImpact(other);
            }
        }
        if (other.gameObject.tag == "LevelEnd")
        {
            _ballJumping = false;
            _ballRigidbody.isKinematic = true;
            _followCamera = false;
            _audioManager.PlayOneShotTest(SoundTypes.LevelPass);
            // The stored flag makes this unlock fire on the first such finish only; the 100 passed
            // here is ignored by that achievement type.
            if (!_timeBoosterUsed && PlayerPrefs.GetInt("AllTimeFinishWithoutTimeBooster") == 0)
            {
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.CompleteLevelNoTimeBuster, 100);
                PlayerPrefs.SetInt("AllTimeFinishWithoutTimeBooster", 1);
            }
            other.gameObject.GetComponentInParent<LevelManager>().LevelFinished();
            _continualFloorBroken = 0;
        }
        if (other.gameObject.tag == "FloorHole" && _ballJumping)
        {
            _continualFloorBroken++;
            // Points by combo length are 1, 3, 5 and 10 times the base, then 20 times for the
            // fifth hole and beyond. With BrokenFloorPointsGain of 10, five holes in a row give
            // 10, 30, 50, 100 and 200. The fire ball is armed from the third hole on.
            switch (_continualFloorBroken)
            {
                case 1:
                    Level.GetComponent<LevelManager>().AddScore(BrokenFloorPointsGain);
                    _audioManager.PlayOneShotTest((SoundTypes)Random.Range(5, 7));
                    break;
                case 2:
                    Level.GetComponent<LevelManager>().AddScore(3 * BrokenFloorPointsGain);
                    _audioManager.PlayOneShotTest(SoundTypes.GlassBreakMultiple);
                    break;
                case 3:
                    Level.GetComponent<LevelManager>().AddScore(5 * BrokenFloorPointsGain);
                    _audioManager.PlayOneShotTest(SoundTypes.GlassBreakMultiple);
                    _fireBall = true;
                    break;
                case 4:
                    Level.GetComponent<LevelManager>().AddScore(10 * BrokenFloorPointsGain);
                    _audioManager.PlayOneShotTest(SoundTypes.GlassBreakMultiple);
                    _fireBall = true;
                    break;
                default:
                    Level.GetComponent<LevelManager>().AddScore(20 * BrokenFloorPointsGain);
                    _audioManager.PlayOneShotTest(SoundTypes.GlassBreakMultiple);
                    _fireBall = true;
                    break;
            }

            // The combo grows by one per hole, so the stored record also rises one step at a time.
            if (_continualFloorBroken > PlayerPrefs.GetInt("AllTimeHighestCombo"))
            {
                PlayerPrefs.SetInt("AllTimeHighestCombo", _continualFloorBroken);
                AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.XCombo, PlayerPrefs.GetInt("AllTimeHighestCombo"));
            }

            // Reuses the oldest effect in the queue: with N pooled effects, the break after the
            // Nth moves the first one again. The queue must not be empty, or Dequeue throws.
            GameObject temp = _brokenGlassPool.Dequeue() as GameObject;
            temp.GetComponent<BreakingGlass>().BreakGlass(other.transform.position, false);
            _brokenGlassPool.Enqueue(temp);
            // Moves the whole ring, which is the hole's parent, to a fixed point at y 30.
            other.transform.parent.position = new Vector3(0, 30, 0);
            PlayerPrefs.SetInt("AllTimeBrokenRings", PlayerPrefs.GetInt("AllTimeBrokenRings") + 1);
            AchievementsControler.Instance.CheckAchievementUnlock(AchievementsControler.AchievementsTypes.BreakXRings, PlayerPrefs.GetInt("AllTimeBrokenRings"));
            _floorCounter++;
        }
    }

    /// <summary>
    /// Runs on the first board landing while the fire ball is armed. It breaks the board's
    /// grandparent object, adds three times the base points and disarms, so one fire ball smashes
    /// one object.
    /// </summary>
    private void FireBallImpact(Collider other)
    {
        GameObject temp = _brokenGlassPool.Dequeue() as GameObject;
        temp.GetComponent<BreakingGlass>().BreakGlass(other.transform.parent.parent.position, true);
        _brokenGlassPool.Enqueue(temp);
        other.transform.parent.parent.position = new Vector3(0, 30, 0);
        _floorCounter++;
        Level.GetComponent<LevelManager>().AddScore(3 * BrokenFloorPointsGain);
        _audioManager.PlayOneShotTest(SoundTypes.GlassBreakMultiple);
        _fireBall = false;
    }

    /// <summary>
    /// Create pooling queue for break decals.
    /// </summary>
    private void CreateBreakDecalsPool()
    {
        for (int i = 0; i < SizeOfBreakDecalsPool; i++)
        {
            // Each slot gets a random prefab from BreakDecals and waits at y 20 until it is first
            // used.
            GameObject temp = Instantiate(BreakDecals[Random.Range(0, BreakDecals.Length)], new Vector3(0, 20, 0), Quaternion.identity);

            _breakDecalsPool.Enqueue(temp);
        }

    }

    /// <summary>
    /// Create pooling queue for break glasses and rings.
    /// </summary>
    private void CreateBrokenGlassPool()
    {
        for (int i = 0; i < BrokenGlass.Length; i++)
        {
            _brokenGlassPool.Enqueue(BrokenGlass[i]);
        }
    }

    /// <summary>
    /// Create pooling queue for blue cubes.
    /// </summary>
    private void CreateBrokenCubesPool()
    {
        for (int i = 0; i < BrokenCubes.Length; i++)
        {
            _brokenCubesPool.Enqueue(BrokenCubes[i]);
        }
    }

    /// <summary>
    /// Move break decal to position of ball.
    /// </summary>
    /// <param name="position">Position of ball's collision with ground</param>
    /// <param name="parent">Collided object source</param>
    private void MoveBreakDecal(Vector3 position, GameObject parent)
    {
        //Get next decal from queue.
        GameObject breakDecalsObject = _breakDecalsPool.Dequeue() as GameObject;

        //Set actual parent of this decal.
        breakDecalsObject.transform.SetParent(parent.transform);

        //Move decal to certain position.
        breakDecalsObject.transform.position = position;

        //Rotate it.
        breakDecalsObject.transform.eulerAngles = new Vector3(90, 0, 0);

        //Add decal to queue.
        _breakDecalsPool.Enqueue(breakDecalsObject);
    }

    /// <summary>
    /// Reset flags after "watch to earn" use.
    /// </summary>
    public void ContinueGameResetFlags()
    {
        // Restores the flags cleared when the ball hit a Red part; velocity is left as it is.
        _ballJumping = true;
        _ballRigidbody.isKinematic = false;
        _followCamera = true;
    }

    /// <summary>
    /// Freeze ball on it's position
    /// </summary>
    public void PauseGame()
    {
        // The kinematic body holds the ball in place, and _paused lets OnTriggerStay notice a
        // board under it.
        _paused = true;
        _ballJumping = false;
        _ballRigidbody.isKinematic = true;
        _followCamera = false;
    }

    /// <summary>
    /// //Unfreeze ball on it's position.
    /// </summary>
    public void UnpauseGame()
    {
        _paused = false;
        _ballJumping = true;
        _ballRigidbody.isKinematic = false;
        _followCamera = true;
        // OnTriggerEnter fires only when entering a trigger, so a ball paused while already inside
        // a board would not bounce on resume. This branch gives it the jump and cooldown that a
        // landing would.
        if (_pausedCritical)
        {
            _ballRigidbody.velocity = Vector3.zero;
            _ballRigidbody.AddForce(Vector3.up * JumpForce, ForceMode.Impulse);
            _bounceForbidden = true;
            _bounceForbiddenTimeStamp = Time.time;
            _pausedCritical = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Sets the flag that UnpauseGame reads when the paused ball overlaps a board.
        if (_paused && other.gameObject.tag == "Board")
        {
            Debug.Log("Paused Critical");
            _pausedCritical = true;
        }
    }
}
