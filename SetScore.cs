using UnityEngine;

public class SetScore : MonoBehaviour
{

	TextMesh text;
	void Start()
	{
		text = GetComponent<TextMesh>();
	}

	// Update is called once per frame
	void Update()
	{
		// Rewritten every frame, so score changes show without any notification.
		text.text = GlobalParameter.Score.ToString();
	}
}
