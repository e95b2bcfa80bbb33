/*
 * Fills one chapter panel with a button per level and picks each button's look from the player's
 * progress. The buttons are pulled from the shared pool into a grid and returned to it on the next
 * fill. Each button's click is bound in code to HomeSceneManager.LoadingLevel and carries that
 * button's level id.
 */
using UnityEngine;

public class ChapterItem : MonoBehaviour
{
	public UILabel titleLabel;
	public UIGrid container;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetData(ChapterData data, int progressLevel)
	{
		// 기존에 있던 아이템들 전부 제거.
		Clear();
		
		// 호출하는 오브젝트의 스크립트를 구한다.
		HomeSceneManager homeManager = Object.FindObjectOfType<HomeSceneManager>();
		
		titleLabel.text = UnitySingletonPersistent<GameDatabase>.Instance.GetText(data.name);
		LevelItem levelItem = null;
		int levelNumber = 1;
		for (int i = data.startLevel ; i <= data.endLevel ; ++i)
		{
			// Levels below progressLevel are cleared, the equal one is current, and the rest are
			// locked. With progressLevel 7 and a chapter from 6 to 10, level 6 is cleared, 7 is
			// current and 8 to 10 are locked.
			if(i < progressLevel) {
				levelItem = UnitySingletonPersistent<Pools>.Instance.Spawn("Level Item", "[local]Prefabs/GUI").GetComponent<LevelItem>();
			}
			else if(i == progressLevel) {
				levelItem = UnitySingletonPersistent<Pools>.Instance.Spawn("Level Item(Here)", "[local]Prefabs/GUI").GetComponent<LevelItem>();
			}
			else {
				levelItem = UnitySingletonPersistent<Pools>.Instance.Spawn("Level Item(Locked)", "[local]Prefabs/GUI").GetComponent<LevelItem>();
			}
			
			levelItem.transform.parent = container.transform;
			// After reparenting, the scale is reset so the item keeps the grid's scale rather than
			// the one it carried from the pool.
			levelItem.transform.localScale = Vector3.one;
			levelItem.GetComponent<UIDragScrollView>().scrollView = container.GetComponentInParent<UIScrollView>();
			// levelId is the absolute level used for loading and rank lookup, while the title is
			// the position within the chapter: level 7 in a chapter starting at 6 shows "2".
			levelItem.levelId = i;
			levelItem.rank = UnitySingletonPersistent<PlayerInfoManager>.Instance.GetClearRank(i);
			levelItem.titleText = levelNumber.ToString();
			
			// INSPECTOR内でやってたことC#で作成する
			EventDelegate.Parameter p = new EventDelegate.Parameter();
			p.obj = levelItem.GetComponent<LevelItem>();
			// The parameter is bound to the levelId field of this item, so the click passes the id
			// of the button that was pressed.
			p.field = "levelId";
			EventDelegate clickDelegate = new EventDelegate(homeManager, "LoadingLevel");
			clickDelegate.parameters[0] = p;
			// Pooled buttons can still hold a delegate from an earlier fill, so they are cleared
			// before the new one is added.
			levelItem.GetComponent<UIButton>().onClick.Clear();
			levelItem.GetComponent<UIButton>().onClick.Add(clickDelegate);
			
			levelNumber++;
		}
		// 아이템들 정렬
		container.Reposition();
	}
	
	private void Clear()
	{
		// remove old items
		while(container.transform.childCount > 0) {
			// Each item is detached after being despawned, which lowers childCount. Without this,
			// the loop would keep fetching the same first child.
			Transform t = container.GetChild(0);
			UnitySingletonPersistent<Pools>.Instance.Despawn(t);
			t.parent = null;
		}
	}
}
