/*
 * Spins the object about Y at speed degrees per second; each tap on its collider flips the
 * Animator's Expand bool.
 */
using UnityEngine;

public class Molecular : MonoBehaviour {

	Animator anim;
	public float speed = 2f;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void Update()
	{
		transform.Rotate(0, speed * Time.deltaTime, 0);
	}

	void OnMouseDown()
	{
		if (!anim.GetBool("Expand"))
		{
			anim.SetBool("Expand", true);
		}
		else if (anim.GetBool("Expand"))
		{
			anim.SetBool("Expand", false);
		}
	}

}
