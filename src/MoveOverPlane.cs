/*
 * Lets the mouse drag this object across a horizontal plane. A left click whose raycast hits this
 * object starts a drag, and each frame the object follows the cursor at the depth it had when
 * grabbed. Releasing the button ends the drag, and the object's Y never changes.
 */
using UnityEngine;

public class MoveOverPlane : MonoBehaviour
{
	GameObject _drag;
	Vector3 screenPosition;
	Vector3 offset;

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && _drag == null)
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				if (gameObject == hit.transform.gameObject)
				{
					_drag = hit.transform.gameObject;
					screenPosition = Camera.main.WorldToScreenPoint(_drag.transform.position);
					// The offset keeps the grabbed point under the cursor, so the object's centre
					// does not snap to the mouse.
					offset = _drag.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			_drag = null;
		}
		if (_drag != null)
		{
			Vector3 curScreenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPosition) + offset;
			_drag.transform.position = new Vector3(curPosition.x, _drag.transform.position.y, curPosition.z);
		}
	}
}
