/*
 * Manages a tree of UI windows kept as child transforms, each addressed by a slash-separated path
 * of object names such as /Main. Start hides everything, gives each UIViewController this manager
 * and its path, calls its init, then shows /Main. Showing a path activates every window along it
 * and hides all siblings at each level along with their subtrees. It then sets the parameter on
 * the final window and raises OnWindowChangedEvent with that window's path.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WindowsController : MonoBehaviour
{
	#region Public Variables
	public string ActivePath;
	public UIViewController ActiveWindowObject; 
	/// <summary>
	/// Set in Awake, so other scripts can use it from their Start.
	/// </summary>
	public static WindowsController Instance;
	#endregion

	#region Public Delegates
	/// <summary>
	/// Raised with the final window's path, and only when that window has a UIViewController.
	/// </summary>
	public event System.Action<string> OnWindowChangedEvent;
	#endregion

	#region Unity Methods
	public void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ActivePath = null;

		HideAllWindows();

		InitWindowsRecoursive(transform);

		ShowWindow("/Main");
	}
	#endregion

	#region Initialization
	public void InitWindowsRecoursive(Transform tr)
	{
		var pui = tr.GetComponent<UIViewController>();

		for(int i = 0; i < tr.childCount; ++i)
		{
			var tri = tr.GetChild(i);

			var ui = tri.GetComponent<UIViewController>();
		
			if(ui != null)
			{
				ui.Manager = this;

				// A child's path is its direct parent's WindowPath, or empty if the parent has no
				// controller, plus a slash and its own name; the parent is set before recursion,
				// so grandchildren see the full path.
				ui.WindowPath += (pui != null ? pui.WindowPath : string.Empty) + "/" + tri.name;

				ui.OnWindowInit();
			}

			InitWindowsRecoursive(tri);
		}
	}

	public void ShowWindow(string path)
	{
	 	ActivePath = path;

		// Empty segments are dropped, so "/Main/Shop" becomes [Main, Shop].
		var pathSequence = path.Split(new char[]{ '/' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

		ShowWindowRecoursive(pathSequence, transform, null);
	}
	
	public void ShowWindow(string path, object parameter)
	{
	 	ActivePath = path;

		var pathSequence = path.Split(new char[]{ '/' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

		ShowWindowRecoursive(pathSequence, transform, parameter);
	}
	#endregion

	#region Implementation
	/// <summary>
	/// Walks one hierarchy level per path segment: the matching child is shown and descended into,
	/// every sibling and its whole subtree is hidden. Each level gets the rest of the list as a copy.
	/// </summary>
	public void ShowWindowRecoursive(List<string> path, Transform tr, object parameter)
	{
		for(int i = 0; i < tr.childCount; i++)
		{
			var tri = tr.GetChild(i);

			var ui = tri.GetComponent<UIViewController>();

			// Matching is by object name alone, so several siblings with the same name are all
			// shown.
			if(tri.name == path[0])
			{
				// Intermediate windows are shown and get OnWindowShow, but their Parameter is left
				// unchanged.
				if(path.Count > 1)
				{
					if(ui != null)
					{
						ui.gameObject.SetActive(true);

						if(ui.WindowGameObject != null)
							ui.WindowGameObject.SetActive(true);

						ui.OnWindowShow();
					}

					ShowWindowRecoursive(path.Skip(1).ToList(), tri, parameter);
				}
				else
				{
					// Assigned even when the target has no controller, in which case it becomes
					// null.
					ActiveWindowObject = ui;

					if(ui != null)
					{
						ui.Parameter = parameter;

						ui.gameObject.SetActive(true);

						if(ui.WindowGameObject != null)
							ui.WindowGameObject.SetActive(true);

						ui.OnWindowShow();
					}

					if(OnWindowChangedEvent != null && ui != null)
						OnWindowChangedEvent(ui.WindowPath);
				}
			}

			else
			{
				if(ui != null)
				{
					if(ui.WindowGameObject != null)
						ui.WindowGameObject.SetActive(false);

					ui.gameObject.SetActive(false);

					// Hidden windows lose their parameter, so a later show without one finds null.
					ui.Parameter = null;
				}

				HideWindowRecoursive(tri);
			}
		}
	}

	public void HideAllWindows()
	{
		HideWindowRecoursive(transform);
	}
	#endregion

	#region Implementation
	public void HideWindowRecoursive(Transform tr)
	{
		for(int i = 0; i < tr.childCount; i++)
		{
			var tri = tr.GetChild(i);

			var ui = tri.GetComponent<UIViewController>();

			if(ui != null)
			{
				if(ui.WindowGameObject != null)
					ui.WindowGameObject.SetActive(false);

				ui.gameObject.SetActive(false);

				ui.Parameter = null;
			}

			HideWindowRecoursive(tri);
		}
	}
	#endregion
}

/// <summary>
/// Serializable, so Unity can store and edit its fields inside a component.
/// </summary>
[System.Serializable]
public class View
{
	public int id;

    public UIViewController window;

	public GameObject[] objects;	
	public object[] parameters;
}
