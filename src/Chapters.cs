/*
 * Splits the stage table into chapters of five levels once the main assets report ready. The
 * coroutine polls each frame until then, so GetData and Count return nothing before loading ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chapters : MonoBehaviour
{
	private List<ChapterData> container = new List<ChapterData>();

	public ChapterData[] GetData()
	{
		return container.ToArray();
	}

	IEnumerator Start()
	{
		while(! UnitySingletonPersistent<MainAssetLoader>.Instance.ready)
			yield return null;

		int numberOfData = UnitySingletonPersistent<GameDatabase>.Instance.stages.Entries.Count;

		// Stage entry i names the chapter, and levels are 1-based: with 10 entries, chapters cover
		// 1 to 5 and 6 to 10.
		for (int i = 0; i < numberOfData; i += 5) {
			StageBaseData stageData = UnitySingletonPersistent<GameDatabase>.Instance.stages.Entries[i];
			ChapterData data = new ChapterData();
			data.name = stageData.Name;
			data.startLevel = i + 1;
			data.endLevel = i + 5;
			container.Add(data);
		}
	}

	public int Count { get { return container.Count; } }
}
