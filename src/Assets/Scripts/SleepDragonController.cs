using UnityEngine;

public class SleepDragonController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Requires an Animator on the same object with a "sleep" state.
        GetComponent<Animator>().Play("sleep");
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AnimaSleepBegin()
    {

    }

    private void AnimaSleepEnd()
    {

    }
}
