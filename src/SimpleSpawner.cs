/*
 * Pools components of type T cloned from a prefab under a parent: Generate reuses a queued one or
 * instantiates a new one and records it in instances, and Despawn moves it back to the queue.
 * Neither event is null-checked, so handlers must be attached before spawning or despawning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimpleSpawner<T> where T : Component {
	private GameObject prefab;
    public event Action<T> onSpawned = null;
    public event Action<T> OnDispawned = null;
	
	private GameObject parent;
	private Queue<T> unuses;
	public List<T> instances;
	
	public SimpleSpawner(GameObject parent, GameObject prefab)
    {
		this.parent = parent;
		this.prefab = prefab;
		
		instances = new List<T>();
		unuses = new Queue<T>();
	}

    public void Need(int count)
    {
        for (int i = 0; i < count; i ++ )
        {
            // Generate already fires onSpawned for a fresh object, so it fires here only for a
            // reused one.
            bool reused = unuses.Count > 0;
            T dot = Generate();
            if (reused)
                onSpawned(dot);
        }
    }
	
	/// <summary>
	/// Called directly, a reused object fires no onSpawned; Need adds that.
	/// </summary>
	public T Generate() {
		T dot = null;
		if (unuses.Count > 0){
			dot = unuses.Dequeue();
		} else {
			GameObject go = NGUITools.AddChild(parent, prefab);
			dot = go.GetComponent<T>();
			onSpawned(dot);
		}
		instances.Add(dot);
		return dot;
	}
	
	public void Despawn(T script){
		instances.Remove(script);
		unuses.Enqueue(script);
		OnDispawned(script);
	}
}
