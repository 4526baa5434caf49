using UnityEngine;
using UnityEngine.UI;

public class DigPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in the scene; this class never writes it.
    /// </summary>
    public Text RemainDigTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {

    }
}
