/*
 * Holds one chapter's title text key and its inclusive first and last level ids.
 */
using UnityEngine;

public class ChapterData {
	public string name;
	public int startLevel;
	public int endLevel;
}
