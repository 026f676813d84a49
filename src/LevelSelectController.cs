/*
 * Slides the level panels of a level-select screen sideways and unlocks the second map. CheckIndex
 * writes target positions: the current panel at centre, the next panel off-screen to the right and
 * the previous one off-screen to the left. Update eases every panel toward its target each frame.
 * Back and Next change the index and switch which back button is visible. UnlockLevel spends
 * currency and hides the lock panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectController : MonoBehaviour
{
	[Header("Buttons")]
	public Button backButton;
	public Button backToMenuButton;
	public RectTransform[] levelUis;
	/// <summary>
	/// One target per panel, indexed like levelUis; Start fills maxIndex + 1 entries, all at the
	/// origin.
	/// </summary>
	List<Vector2> levelUisPositions = new List<Vector2>();
	float offScreenX = 1250;
	int maxIndex = 1;
	int currentIndex;

	[Header("Unlock Stuff")]
    public GameObject map_02_panel;

	void Start ()
	{
		for (int i = 0; i < maxIndex +1; i++) 
		{
			levelUisPositions.Add(new Vector2(0,0));
		}
		CheckIndex();
		CheckMapUnlocks();
	}

	public void Back ()
	{
		// Back can take the index to -1; CheckIndex then clamps it back to 0.
		currentIndex--;
		CheckIndex();
	}

	public void Next ()
	{
		if (currentIndex >= maxIndex)
			return;
		currentIndex++;
		CheckIndex();
	}

	void CheckIndex ()
	{
		if (currentIndex == 0)
		{
			backButton.gameObject.SetActive(false);
			backToMenuButton.gameObject.SetActive(true);
		}
		else
		{
			backButton.gameObject.SetActive(true);
			backToMenuButton.gameObject.SetActive(false);
		}

		if (currentIndex < 0)
        {
            currentIndex = 0;
        }
        else
        {
			levelUisPositions[currentIndex] = new Vector2(0,0);
			if (currentIndex < maxIndex)
			{
				levelUisPositions[currentIndex+1] = new Vector2(offScreenX, 0);
			}
			if (currentIndex > 0)
			{
				levelUisPositions[currentIndex-1] = new Vector2(-offScreenX, 0);
			}
        }
	}

	void Update ()
	{
		for (int i = 0; i < levelUis.Length; i++) 
		{
			// The Lerp factor deltaTime*7 covers part of the remaining distance each frame. At 60
			// fps that is about 7/60 ≈ 12%, which gives an ease-out.
			levelUis[i].anchoredPosition = Vector2.Lerp(levelUis[i].anchoredPosition, levelUisPositions[i], Time.deltaTime*7);
		}
	}

	public void UnlockLevel(int level)
	{
		if (level == 2)
		{
			// The unlock flag is saved and the lock panel hidden only when the debit succeeds. Any
			// other level value does nothing.
			if (UnibillController.DebitBalance(MenuList.map_02_price))
			{
				SecPlayerPrefs.SecurePlayerPrefs.SetBool("MAP_02_UNLOCKED", true);
				AudioController.PlayUnlockSound.Invoke();
				CheckMapUnlocks();
			}
		}
	}

	void CheckMapUnlocks()
	{
		bool map02Unlocked = SecPlayerPrefs.SecurePlayerPrefs.GetBool("MAP_02_UNLOCKED");

		if (map02Unlocked)
			map_02_panel.SetActive(false);
	}
}
