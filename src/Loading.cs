using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// This loads build index 1 as soon as the scene starts, so the scene order in the build
	// settings decides what loads.
	Application.LoadLevel(1);
	}
}
