/*
 * Each frame, moves this object to the target's y and 12 units left of its x, keeping z.
 */
using UnityEngine;

public class Follow : MonoBehaviour {

    public Transform target;

    Vector3 targetPos;

	// Update is called once per frame
	void Update () {

        targetPos = transform.position;
        targetPos.y = target.position.y;
        targetPos.x = target.position.x - 12;
        transform.position = targetPos;
	}
}
