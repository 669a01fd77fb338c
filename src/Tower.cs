/*
 * Every frame, shows HP as a fraction of stage TowerHP, e.g. 50/200 gives 0.25.
 */
using UnityEngine;

public class Tower : MonoBehaviour {

	public int HP;

	public tk2dUIProgressBar ProgressBar;

	void Update () {
		ProgressBar.Value = (float)HP / ChaptersController.Instance.CurrentStageSettings.TowerHP;
	}
}
