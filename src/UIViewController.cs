using UnityEngine;

/// <summary>
/// Base of every window. WindowsController sets the fields and calls OnWindowInit once and
/// OnWindowShow on every show.
/// </summary>
public class UIViewController : MonoBehaviour
{
	#region Public Variables
	public WindowsController Manager;
	public string WindowPath;
	public GameObject WindowGameObject;
	public object Parameter;
	#endregion

	#region Public Methods
	public virtual void OnWindowInit()
	{
	}

	public virtual void OnWindowShow()
	{
	}

	/// <summary>
	/// Stops the window's coroutines, so a window shown again starts clean.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
	}
	#endregion
}
