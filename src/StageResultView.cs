/*
 * Fills in the end-of-stage panel. The title and label captions are localized text from the game
 * database, and the reward, time bonus and play time come from the battle manager. The next-level
 * button is hidden on failure, and stars are hidden to match the play grade.
 */
using UnityEngine;

public class StageResultView : MonoBehaviour {

	public UILabel title, reward, timeReward, time;
	
	public UIButton nextLevelButton, homeButton, restartButton;
	
	public UIPanel[] stars;
	
	public void SetResult(bool levelCompleted) {
	
		title.text = levelCompleted ? UnitySingletonPersistent<GameDatabase>.Instance.GetText("LEVEL COMPLETE") : UnitySingletonPersistent<GameDatabase>.Instance.GetText("LEVEL FAILED");
		reward.text = string.Format("{0}: {1}", 
			UnitySingletonPersistent<GameDatabase>.Instance.GetText("Reward"), 
			UnitySingletonPersistent<BattleManager>.Instance.clearReward.ToString());
		timeReward.text = string.Format("{0}: {1}", 
			UnitySingletonPersistent<GameDatabase>.Instance.GetText("Time Bonus"),
			UnitySingletonPersistent<BattleManager>.Instance.timeReward.ToString());
		time.text = string.Format("{0}: {1}", 
			UnitySingletonPersistent<GameDatabase>.Instance.GetText("Time"), 
			GetTimeFormat((int) UnitySingletonPersistent<BattleManager>.Instance.playingTime));
		
		// SetResult only deactivates buttons and stars and never re-enables them.
		if(!levelCompleted)
			nextLevelButton.gameObject.SetActive(false);
		
		// Grade 0 hides all three stars, 1 keeps the first, and 2 keeps the first two; any other
		// grade hides none. The stars array needs at least three entries.
		if(UnitySingletonPersistent<BattleManager>.Instance.playGrade == 0) {
			stars[0].gameObject.SetActive(false);
			stars[1].gameObject.SetActive(false);
			stars[2].gameObject.SetActive(false);
		} else if(UnitySingletonPersistent<BattleManager>.Instance.playGrade == 1)  {
			stars[1].gameObject.SetActive(false);
			stars[2].gameObject.SetActive(false);
		} else if(UnitySingletonPersistent<BattleManager>.Instance.playGrade == 2)  {
			stars[2].gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Formats whole seconds as MM:SS with zero padding, and minutes are not wrapped into hours.
	/// Example: 125 gives "02:05", 59 gives "00:59", and 3700 gives "61:40".
	/// </summary>
	string GetTimeFormat(int time) {
		
		string timeResult = string.Empty;
		
		int secs = time;
		if(secs >= 60) {
			timeResult = string.Format(secs / 60 > 9 ? "{0}:" : "0{0}:", secs / 60);
			secs %= 60;
		} else {
			timeResult = "00:";
		}
		
		if(secs > 9) {
			timeResult += string.Format("{0}", secs);
		} else {
			timeResult += string.Format("0{0}", secs);
		}
		
		return timeResult;
		
	}
	
}
