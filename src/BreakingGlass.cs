/*
 * Shatters an object into its child pieces and puts them back after 0.7 seconds. BreakGlass or
 * BreakCube moves the object to the hit point, stamps the time, sets a flag and pushes each child
 * outward. FixedUpdate adds extra fall acceleration while a flag is set, and Update restores the
 * poses cached in Awake and clears the flags.
 */
using UnityEngine;

public class BreakingGlass : MonoBehaviour
{
    GameObject[] _brokenParts;
    /// <summary>
    /// These hold world poses taken in Awake, in child order, which Update writes back on reset.
    /// </summary>
    Vector3[] _brokenPartsPositions;
    Quaternion[] _brokenPartsRotations;

    float _timestamp;
    float _lifetime;

    //When ball falls inside ring this is true and takes care of getting ring back
    //in orghinal state
    bool _breakingInProgress;
    bool _breakingCubesInProgress;
    bool _fireBallBreak;

    Material _normalMaterial;
    Material _fireBallMaterial;

    private void Awake()
    {
        _lifetime = 0.7f;
        _brokenParts = new GameObject[transform.childCount];
        _brokenPartsPositions = new Vector3[transform.childCount];
        _brokenPartsRotations = new Quaternion[transform.childCount];
        for (int i = 0; i < _brokenParts.Length; i++)
        {
            _brokenParts[i] = transform.GetChild(i).gameObject;
            _brokenPartsPositions[i] = _brokenParts[i].transform.position;
            _brokenPartsRotations[i] = _brokenParts[i].transform.rotation;
        }

        // This needs at least two children, because the second child's material is what a
        // fire-ball break is undone to.
        _normalMaterial = _brokenParts[1].GetComponent<MeshRenderer>().material;
        _fireBallMaterial = new Material(Shader.Find("Standard"));
        _fireBallMaterial.color = new Color(1f, 170f / 255f, 0f);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A new break inside the window re-stamps _timestamp and so postpones the reset.
        if (Time.time - _timestamp > _lifetime)
        {
            if (_breakingInProgress || _breakingCubesInProgress)
            {
                for (int i = 0; i < _brokenParts.Length; i++)
                {

                    transform.position = new Vector3(0, 25, 0);
                    if (_fireBallBreak)
                    {
                        _brokenParts[i].GetComponent<MeshRenderer>().material = _normalMaterial;                        
                    }
                    _brokenParts[i].transform.position = _brokenPartsPositions[i];
                    _brokenParts[i].transform.rotation = _brokenPartsRotations[i];
                    _brokenParts[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    _brokenParts[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }

                if (_fireBallBreak)
                    _fireBallBreak = false;
                
                _breakingInProgress = false;
                _breakingCubesInProgress = false;
            }
        }
    }

    private void FixedUpdate()
    {
        if (_breakingInProgress)
        {
            for (int i = 0; i < _brokenParts.Length; i++)
            {
                // This adds half of gravity on top of whatever gravity the Rigidbody already gets.
                // Cubes below get a tenth, and both apply if both flags are set.
                _brokenParts[i].GetComponent<Rigidbody>().AddForce(Physics.gravity * 0.5f, ForceMode.Acceleration);
            }
        }

        if (_breakingCubesInProgress)
        {
            for (int i = 0; i < _brokenParts.Length; i++)
            {
                _brokenParts[i].GetComponent<Rigidbody>().AddForce(Physics.gravity * 0.1f, ForceMode.Acceleration);
            }
        }
    }

    public void BreakGlass(Vector3 position, bool fireBall)
    {
        // The fire flag is only set here and cleared by the reset, so a plain break within the
        // window still uses the fire material.
        if (fireBall)
            _fireBallBreak = true;

        _timestamp = Time.time;
        _breakingInProgress = true;
        transform.position = position;

        foreach (var brokenPart in _brokenParts)
        {
            if (_fireBallBreak)
                brokenPart.GetComponent<MeshRenderer>().material = _fireBallMaterial;
            // The impulse grows with distance from the hit point: a piece 2 units away gets 6, and
            // one 0.5 away gets 1.5. The z torque range leans positive.
            brokenPart.GetComponent<Rigidbody>().AddForce(3 * (brokenPart.transform.position - position), ForceMode.Impulse);
            brokenPart.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f), Random.Range(-200f, 500f)));
        }
    }

    public void BreakCube(Vector3 position)
    {
        _timestamp = Time.time;
        _breakingCubesInProgress = true;
        transform.position = position;

        foreach (var brokenPart in _brokenParts)
        {
            // Cubes get a larger push, 20 instead of 6 for a piece 2 units out, and they keep
            // their material.
            brokenPart.GetComponent<Rigidbody>().AddForce(10 * (brokenPart.transform.position - position), ForceMode.Impulse);
            brokenPart.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f), Random.Range(-200f, 500f)));
        }

    }
}
