/*
 * Chapter list screen: it sets a localized title on start, and UpdateData rebuilds the grid with
 * one ChapterItem per chapter, each given the player's progress level.
 */
using UnityEngine;

public class LevelSelectionView : MonoBehaviour {

	public UIGrid chapterContainer;
	public UILabel titleLabel;
	public ChapterItem itemPrefab;

	void Start() {
		titleLabel.text = UnitySingletonPersistent<GameDatabase>.Instance.GetText("Level Selection");
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateData(ChapterData[] chapters){
		ClearChapterList();
		HomeSceneManager manager = FindObjectOfType<HomeSceneManager>();
		foreach(ChapterData chapter in chapters){
			ChapterItem newChapterItem = Instantiate(itemPrefab) as ChapterItem;
			// Reparenting keeps world scale, so local scale is reset to take on the grid's scale.
			newChapterItem.transform.parent = chapterContainer.transform;
			newChapterItem.transform.localScale = Vector3.one;
			newChapterItem.SetData(chapter, UnitySingletonPersistent<PlayerInfoManager>.Instance.progressLevel);
		}
		// Laid out once after every child is added.
		chapterContainer.Reposition();
	}
	
	/// <summary>
	/// Uses DestroyImmediate because a deferred Destroy would not lower childCount, and the loop
	/// would never end.
	/// </summary>
	public void ClearChapterList(){
		while(chapterContainer.transform.childCount > 0){
			Transform child = chapterContainer.GetChild(0);
			DestroyImmediate(child.gameObject);
		}
	}
}
