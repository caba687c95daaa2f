// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour and MonoBehaviour,
// with only the members the game's scripts call. Objects live in the loaded scene (Engine.objects).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// False for null, as Unity's objects test in an if.
		public static implicit operator bool(Object _object)
		{
			// Only a null reference reads as false here; in Unity an object that has been
			// destroyed also reads as false.
			return !ReferenceEquals(_object, null);
		}

		// Copies a GameObject with its children and components; references inside the copied
		// tree point at the copies.
		public static Object Instantiate(Object _original)
		{
			GameObject source = _original as GameObject ?? ((Component)_original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = source.CopyTree(null, copies);
			foreach (object made in new List<object>(copies.Values))
			{
				if (made is Component && !(made is Transform))
				{
					for (Type type = made.GetType(); type != typeof(object); type = type.BaseType)
					{
						foreach (System.Reflection.FieldInfo field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
							field.SetValue(made, Copied(field.GetValue(made), copies));
					}
				}
			}
			foreach (object made in copies.Values)
			{
				if (made is GameObject)
					((GameObject)made).components.ForEach(Engine.Wake);
			}
			return (Object)copies[_original];
		}

		static object Copied(object _value, Dictionary<object, object> _copies)
		{
			if (_value == null || _value is string || _value.GetType().IsValueType)
				return _value;
			if (_copies.TryGetValue(_value, out object copy))
				return copy;
			if (_value is Array)
			{
				Array array = (Array)((Array)_value).Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Copied(array.GetValue(i), _copies), i);
				return array;
			}
			if (_value is IList && _value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(_value.GetType());
				foreach (object item in (IList)_value)
					list.Add(Copied(item, _copies));
				return list;
			}
			if (_value is IDictionary)
			{
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(_value.GetType());
				foreach (DictionaryEntry entry in (IDictionary)_value)
					dictionary[entry.Key] = Copied(entry.Value, _copies);
				return dictionary;
			}
			return _value;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		// A RectTransform among the types makes it a UI object.
		public GameObject(string _name, params Type[] _components)
		{
			name = _name;
			// The types are only searched for RectTransform and no other component is added,
			// unlike Unity, which adds each type given.
			transform = Array.IndexOf(_components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		void Attach(Component _component)
		{
			_component.gameObject = this;
			components.Add(_component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (!Engine.building)
				Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
					return (T)component;
			}
			return null;
		}

		// Itself first, then its active children.
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found == null && child.gameObject.active)
					found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			T found = GetComponent<T>();
			return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
		}

		public void SetActive(bool _value)
		{
			bool was = activeInHierarchy;
			active = _value;
			if (was == activeInHierarchy || Engine.building)
				return;
			foreach (GameObject changed in Switched(new List<GameObject>()))
			{
				foreach (Component component in changed.components.ToArray())
				{
					if (_value)
						Engine.Wake(component);
					else if (component.awoken && component is Behaviour && ((Behaviour)component).enabled)
						Engine.Call(component, "OnDisable", null);
				}
			}
		}

		// This object and the descendants whose own switch is on: those that follow its state.
		List<GameObject> Switched(List<GameObject> _list)
		{
			_list.Add(this);
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.active)
					child.gameObject.Switched(_list);
			}
			return _list;
		}

		public void SendMessage(string _method, object _argument = null)
		{
			// A message that no component receives is passed over silently, where Unity by default
			// logs an error for it.
			foreach (Component component in components.ToArray())
				Engine.Call(component, _method, _argument);
		}

		public static GameObject Find(string _name)
		{
			foreach (GameObject found in Engine.objects)
			{
				// Only a whole name matches here; Unity also reads a name with slashes as a path
				// down the hierarchy.
				if (found.name == _name && found.activeInHierarchy)
					return found;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject gameObject in Engine.objects)
			{
				// A tag that no object carries gives an empty array in this stub, unlike Unity,
				// which throws for a tag that is not defined.
				if (gameObject.tag == _tag && gameObject.activeInHierarchy)
					found.Add(gameObject);
			}
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string _tag)
		{
			GameObject[] found = FindGameObjectsWithTag(_tag);
			return found.Length > 0 ? found[0] : null;
		}

		internal GameObject CopyTree(Transform _parent, Dictionary<object, object> _copies)
		{
			// The copy keeps the original's name, where Unity's Instantiate appends (Clone) to it.
			GameObject copy = new GameObject(name, transform.GetType());
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.parent = _parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			_copies[this] = copy;
			_copies[transform] = copy.transform;
			foreach (Component component in components)
			{
				if (component is Transform)
					continue;
				// MemberwiseClone keeps every field, private and non-serialized ones included,
				// where Unity copies only serialized fields into the clone.
				Component made = component.Copy();
				made.awoken = made.started = false;
				copy.Attach(made);
				_copies[component] = made;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(copy.transform, _copies);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>() where T : Component
		{
			return gameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string _method, object _argument = null)
		{
			gameObject.SendMessage(_method, _argument);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string _method, float _delay)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = _method, time = Time.time + _delay });
		}

		public void InvokeRepeating(string _method, float _delay, float _rate)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = _method, time = Time.time + _delay, rate = _rate });
		}

		public void CancelInvoke(string _method)
		{
			Engine.invokes.RemoveAll(invocation => invocation.target == this && invocation.method == _method);
		}
	}
}
