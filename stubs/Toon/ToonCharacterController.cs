// Stand-in for the zombie models' effects script (ToonCharacterController): keeps the blink and
// decapitation state, nothing is drawn.
using UnityEngine;

public class ToonCharacterController : MonoBehaviour
{
	public int blinks;
	public bool decapitated;

	public void Blink(int _times, float _seconds, float _red, float _green, float _blue)
	{
		blinks += _times;
	}

	public void Decapitate(bool _decapitate, int _style, Vector3 _force)
	{
		decapitated = _decapitate;
	}

	public void Reset()
	{
		blinks = 0;
		decapitated = false;
	}
}
