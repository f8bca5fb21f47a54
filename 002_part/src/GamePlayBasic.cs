using UnityEngine;

/// <summary>
/// Component with empty Start and Update hooks; attaching it adds no behavior.
/// </summary>
public class GamePlayBasic : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
