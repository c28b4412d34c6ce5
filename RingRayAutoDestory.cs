/*
 * Fades a ring mesh out by lowering its Transparent material value in steps of 0.25 about every
 * 0.05 seconds, then destroys the object after 0.4 seconds.
 */
using UnityEngine;

public class RingRayAutoDestory : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		GetComponent<MeshRenderer>().material.SetFloat("Transparent", 1f);
	}
	float localtime;
	float fadeTime;
	int fadeStep;
	// Update is called once per frame
	void Update()
	{
		localtime += Time.deltaTime;

		fadeTime += Time.deltaTime;
		if (fadeTime > 0.05f - Time.deltaTime)
		{
			fadeTime = 0;
			fadeStep++;
			GetComponent<MeshRenderer>().material.SetFloat("Transparent", 1f - fadeStep * 0.25f);
		}
		if (localtime > 0.4f)
		{
			Destroy(gameObject);
		}

	}
}
