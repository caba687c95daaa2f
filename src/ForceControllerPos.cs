/*
 * Restores the RectTransform's anchored position, captured once in Awake, every time the object is
 * enabled again.
 */
using UnityEngine;

public class ForceControllerPos : MonoBehaviour 
{
	private RectTransform rect;
	private Vector2 savedRect;

	void Awake ()
	{
		rect = this.gameObject.GetComponent<RectTransform>();
		savedRect = rect.anchoredPosition;
	}

	void OnEnable ()
	{
		rect.anchoredPosition = savedRect;
		Debug.Log (savedRect);
	}
}
