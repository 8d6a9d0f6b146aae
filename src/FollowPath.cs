/*
 * Moves the object toward the first transform in path on its own horizontal plane, turning
 * gradually and advancing along its current facing. Each waypoint reached within 0.1 units is
 * removed and counted in tet.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowPath : MonoBehaviour
{
    public bool isEnabled = true;
    public List<Transform> path = new List<Transform>();
    public float speed = 1f;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    public int tet;
    // Update is called once per frame
    void Update()
    {
        if (isEnabled && path.Count > 0)
        {
            Vector3 target = path[0].position;
            // Flattening the target makes turning and the distance check ignore height.
            target.y = transform.position.y;

            // Only a fraction of the turn happens per frame, so the path arcs toward the target.
            transform.rotation = Quaternion.Slerp(
              transform.rotation, Quaternion.LookRotation(target - transform.position),
              0.75f * Time.deltaTime);

            transform.Translate(Vector3.forward * Time.deltaTime * speed);

            if (Vector3.Distance(transform.position, target) < 0.1f)
            {
                path.RemoveAt(0);
                tet += 1;
            }

            // While exactly two waypoints are done, y eases upward; at 60 fps that is roughly
            // 0.0007 units per frame.
            if (tet == 2)
            {
                transform.position = Vector3.Lerp(
                   transform.position, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z),
                   0.2f * Time.deltaTime);
            }
          } 
    }
}
