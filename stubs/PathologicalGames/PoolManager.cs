// Stand-in for the PoolManager package (PathologicalGames): named pools that reuse despawned copies
// of a prefab instead of making new ones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	// A script in the scene: registers its poolName when it wakes and leaves with its scene.
	public class SpawnPool : MonoBehaviour, IEnumerable<Transform>
	{
		public string poolName;
		List<Transform> spawned = new List<Transform>();
		Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();
		Dictionary<Transform, float> despawnTimes = new Dictionary<Transform, float>();

		// The copies out now.
		public int Count
		{
			get { return spawned.Count; }
		}

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		void OnDisable()
		{
			PoolManager.Pools.Remove(poolName);
		}

		// Reuses a despawned copy of the prefab or makes one, places and activates it, then sends
		// it OnSpawned.
		public Transform Spawn(Transform _prefab, Vector3 _position, Quaternion _rotation)
		{
			Transform instance = null;
			foreach (KeyValuePair<Transform, Transform> made in prefabs)
			{
				if (made.Value == _prefab && !spawned.Contains(made.Key))
					instance = made.Key;
			}
			if (instance == null)
			{
				instance = (Transform)Object.Instantiate(_prefab);
				prefabs[instance] = _prefab;
			}
			instance.position = _position;
			instance.rotation = _rotation;
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			instance.SendMessage("OnSpawned");
			return instance;
		}

		public void Despawn(Transform _instance)
		{
			if (!spawned.Remove(_instance))
			{
				Debug.LogError(poolName + " did not spawn " + _instance.name + " and cannot despawn it");
				return;
			}
			despawnTimes.Remove(_instance);
			_instance.gameObject.SetActive(false);
		}

		public void Despawn(Transform _instance, float _seconds)
		{
			despawnTimes[_instance] = Time.time + _seconds;
		}

		public bool IsSpawned(Transform _instance)
		{
			return spawned.Contains(_instance);
		}

		void Update()
		{
			foreach (KeyValuePair<Transform, float> due in new List<KeyValuePair<Transform, float>>(despawnTimes))
			{
				if (due.Value <= Time.time + 1e-4f)
					Despawn(due.Key);
			}
		}

		public IEnumerator<Transform> GetEnumerator()
		{
			return spawned.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
