// Stand-in for the hoMove waypoint mover and its path: moves its object from waypoint to waypoint
// of pathContainer at a speed; currentPoint is the index of the last waypoint reached.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public PathManager pathContainer;
    public int currentPoint;
    public float speed = 10;

    bool paused;

    void Start ()
    {
        transform.position = pathContainer.waypoints[0].position;
    }

    void Update ()
    {
        if (paused || currentPoint >= pathContainer.waypoints.Length - 1)
            return;
        Vector3 next = pathContainer.waypoints[currentPoint + 1].position;
        Vector3 ahead = next - transform.position;
        float step = speed * Time.deltaTime;
        if (ahead.magnitude <= step)
        {
            transform.position = next;
            currentPoint++;
        }
        else
            transform.position = transform.position + ahead * (step / ahead.magnitude);
    }

    public void Pause ()
    {
        paused = true;
    }

    public void Resume ()
    {
        paused = false;
    }
}

// The path a mover follows: its waypoints in order.
public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}
