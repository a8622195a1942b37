using UnityEngine;

//Simply this class works that whenever something collides with the cube, it fades out through its material color. Whenever it fully fades it is disabled and its color is restored
public class PickUpObject : MonoBehaviour {

	private bool hit;

	void OnCollisionEnter(Collision collision)
	{
		if (hit == false)
		{
			hit = true;
		}
	}

	void Update ()
	{
		if (hit == true)
		{
			// The material is looked up every frame, so the fade works on this object's own
			// material instance and keeps the alpha it reached last frame.
			Color tempColor = GetComponent<Renderer>().material.color;
			// Alpha drops by half a unit per second, so a fully opaque cube fades out in about 2
			// seconds.
			tempColor.a -= Time.deltaTime /2;
			GetComponent<Renderer>().material.color = tempColor;
			
			if (tempColor.a <= 0f)
			{
				gameObject.SetActive(false);
				// Alpha and the hit flag are reset before disabling ends, so a reactivated cube
				// starts opaque and unhit.
				hit = false;
				tempColor.a = 1f;
				GetComponent<Renderer>().material.color = tempColor;
			}
		}
	}

	// However it is disabled, faded out or collected, alpha and the hit flag are reset, so a
	// reactivated cube starts opaque and unhit.
	void OnDisable ()
	{
		hit = false;
		Color tempColor = GetComponent<Renderer>().material.color;
		tempColor.a = 1f;
		GetComponent<Renderer>().material.color = tempColor;
	}
}
