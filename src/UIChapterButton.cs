/*
 * Restyles a chapter button on each enable by comparing its number with the last index of the
 * loaded chapter list.
 */
using UnityEngine;

public class UIChapterButton : MonoBehaviour
{
	public tk2dSprite DoneSprite;
	public tk2dSprite BorderSprite;
	public tk2dSprite LockedSprite;
	public int ChapterNumber;
	
	public void OnEnable()
	{
		// With three chapters, 0 and 1 show done, 2 is current with a blue border, and 3 or above
		// is locked.
		if (this.ChapterNumber > ChaptersController.Instance.Chapters.Count - 1)
		{
			this.BorderSprite.color = Color.black;
			this.DoneSprite.gameObject.SetActive(false);
			this.LockedSprite.gameObject.SetActive(true);
		}
		else
		{
			if (this.ChapterNumber == ChaptersController.Instance.Chapters.Count - 1)
			{
				this.BorderSprite.color = Color.blue;
				this.DoneSprite.gameObject.SetActive(false);
				this.LockedSprite.gameObject.SetActive(false);
			}
			else
			{
				this.BorderSprite.color = Color.black;
				this.DoneSprite.gameObject.SetActive(true);
				this.LockedSprite.gameObject.SetActive(false);
			}
		}
	}
}
