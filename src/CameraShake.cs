using UnityEngine;

/// <summary>
/// Shakes the main camera briefly when the player is hit. Each frame's offset is taken back the
/// next frame, so CameraFollow keeps its framing.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shakeDuration = 0.3f;
	public float shakeAmount = 0.2f;
	public float shakeTimer;

	Vector3 shakeOffset;

	public void getDmgShake ()
	{
		shakeTimer = shakeDuration;
	}

	void Update ()
	{
		transform.position = transform.position - shakeOffset;
		shakeOffset = Vector3.zero;
		if (shakeTimer > 0f)
		{
			shakeTimer -= Time.deltaTime;
			shakeOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
			transform.position = transform.position + shakeOffset;
		}
	}
}
