using UnityEngine;

public class RingRayAutoDestory : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Starts at the full value 1.
		GetComponent<MeshRenderer>().material.SetFloat("Transparent", 1f);
	}
	float localtime;
	float localtime2;
	int i;
	// Update is called once per frame
	void Update()
	{
		localtime += Time.deltaTime;

		localtime2 += Time.deltaTime;
		if (localtime2 > 0.05f - Time.deltaTime)
		{
			localtime2 = 0;
			i++;
			GetComponent<MeshRenderer>().material.SetFloat("Transparent", 1f - i * 0.25f);
		}
		// The ring removes itself once more than 0.4 seconds of frame time have passed.
		if (localtime > 0.4f)
		{
			Destroy(gameObject);
		}

	}
}
