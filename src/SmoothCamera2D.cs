/*
 * Each frame eases the camera toward the position that would put its target at the viewport
 * centre, with SmoothDamp keeping its speed in velocity between frames and dampTime setting
 * roughly how long the catch-up takes.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	public Transform target;
	public float dampTime = 0.15f;
	public Rect		m_zone;
	private Vector3 velocity = Vector3.zero;

	void Update()
	{
		if (target)
		{
			Vector3 point = camera.WorldToViewportPoint(target.position);
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			// While the target is outside the zone, centred on the origin, the camera holds that axis.
			if (!(target.transform.position.x < m_zone.width / 2f
				  && target.transform.position.x > -m_zone.width / 2f))
				destination = new Vector3(transform.position.x, destination.y, destination.z);
			// With an m_zone 10 high, a target at y 6 leaves the camera's y unchanged.
			if (!(target.transform.position.y < m_zone.height / 2f
						&& target.transform.position.y > -m_zone.height / 2f))
				destination = new Vector3(destination.x, transform.position.y, destination.z);
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
