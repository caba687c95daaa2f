// Stand-in for Unity's camera, animation, sound, effects and art components: they keep their state,
// nothing is drawn or heard. Art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect = 16f / 9f;

		// The active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					if (gameObject.GetComponent<Camera>() != null)
						return gameObject.GetComponent<Camera>();
				}
				return null;
			}
		}

		// Perspective: 0 to 1 across the screen, z the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 _point)
		{
			Vector3 local = transform.InverseTransformPoint(_point);
			float height = MathF.Tan(fieldOfView * MathF.PI / 360f) * local.z;
			return new Vector3(0.5f + local.x / (height * aspect) / 2f, 0.5f + local.y / height / 2f, local.z);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Dictionary<string, List<KeyValuePair<string, object>>> events = new Dictionary<string, List<KeyValuePair<string, object>>>();

		// The host attaches an animation's events to the trigger that plays it.
		public void AddEvent(string _trigger, string _method, object _argument = null)
		{
			if (!events.ContainsKey(_trigger))
				events[_trigger] = new List<KeyValuePair<string, object>>();
			events[_trigger].Add(new KeyValuePair<string, object>(_method, _argument));
		}

		public void SetTrigger(string _name)
		{
			parameters[_name] = true;
			if (events.ContainsKey(_name))
			{
				foreach (KeyValuePair<string, object> animationEvent in events[_name])
					gameObject.SendMessage(animationEvent.Key, animationEvent.Value);
			}
		}

		public void SetBool(string _name, bool _value)
		{
			parameters[_name] = _value;
		}

		public bool GetBool(string _name)
		{
			return parameters.ContainsKey(_name) && (bool)parameters[_name];
		}

		public void SetInteger(string _name, int _value)
		{
			parameters[_name] = _value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		// Nothing is played here.
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class ParticleSystem : Component
	{
		// Nothing is played here.
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
	}

	public class GUITexture : Behaviour
	{
	}
}
