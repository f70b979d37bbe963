// Stand-in for the hoMove waypoint walker: moves its car while walking; Stop() halts it.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public float speed = 5f;
    bool walking = true;

    void Update()
    {
        if (walking) transform.position = transform.position + new Vector3(0f, 0f, speed * Time.deltaTime);
    }

    public void Stop() { walking = false; }
}
