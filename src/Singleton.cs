/*
 * Lazily provides one component instance per type T. Reading Instance when none exists creates a
 * GameObject carrying T under a persistent "Singletons" root, and that component's Awake registers
 * it. A second instance destroys its own GameObject in Awake, and OnDestroy clears the slot only
 * for the registered instance.
 */
using System;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : class
{
  private static T _instance;

  public static T Instance 
  {
    get {
      if (Singleton<T>._instance == null) {
        // Works because Unity runs Awake while the constructor adds the component, which sets
        // _instance before the return below.
        Singleton<T>.CreateObject();
      }
      return Singleton<T>._instance;
    }
    private set {
      Singleton<T>._instance = value;
    }
  }

  public static bool IsInstance
  {
    get {
      return Singleton<T>._instance != null;
    }
  }

  protected virtual void Awake()
  {
    if (Singleton<T>._instance != null) {
      Destroy(base.gameObject);
      return;
    }
    DontDestroyOnLoad(base.gameObject);
    Singleton<T>._instance = (this as T);
    Initialize();
  }

  protected virtual void Start() {}
  
  protected virtual void OnDestroy()
  {
    // Keeps a destroyed duplicate from clearing the live instance.
    if ((object)Singleton<T>._instance == (object)this) {
      Singleton<T>._instance = default(T);
    }
  }

  protected virtual void Initialize() {}

  private static void CreateObject()
  {
    GameObject singletons = GameObject.Find("Singletons");
    if (singletons == null) {
      singletons = new GameObject("Singletons");
      DontDestroyOnLoad(singletons);
    }
    Type t = typeof(T);
    GameObject result = new GameObject(t.Name, new Type[] { t });
    result.transform.parent = singletons.transform;
  }
}
