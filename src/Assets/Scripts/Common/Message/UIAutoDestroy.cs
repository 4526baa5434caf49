using UnityEngine;

/// <summary>
/// Counts scaled delta time, so pausing timeScale also pauses the 3-second lifetime.
/// </summary>
public class UIAutoDestroy : MonoBehaviour
{
    private float mLifeTime = 3f;
    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        mLifeTime -= Time.deltaTime;
        if (mLifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
