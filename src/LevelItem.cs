/*
 * Level button view that stores a level id, lights up stars for a rank, and writes its title into
 * the first UILabel found on itself or its children.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {

	public GameObject []stars;
	private int _levelId;

	public int levelId{
		get {
			return _levelId;
		} set {
			_levelId = value;
		}
	}

	/// <summary>
	/// Only switches stars on. For example, rank 2 enables stars 0 and 1; values outside 1 to 3
	/// change nothing, and stars that are already lit stay lit.
	/// </summary>
	public int rank{
		set {
			switch(value) {
			case 3:
				stars[0].gameObject.SetActive(true);
				stars[1].gameObject.SetActive(true);
				stars[2].gameObject.SetActive(true);
				break;
			case 2:
				stars[0].gameObject.SetActive(true);
				stars[1].gameObject.SetActive(true);
				break;
			case 1: 
				stars[0].gameObject.SetActive(true);
				break;
			}
		}
	}

	private string _titleText;
	public string titleText{
		set {
			GetComponentInChildren<UILabel>().text = value;
		}
	}
}
