/*
 * A trigger action that builds a GameItem from the stored id on each Excute call and sends it up
 * the parent hierarchy as a ReloadBullet message.
 */
using UnityEngine;

public class ChangeBulletAction : ITriggerAction {

	int bulletDataId;
	
	public ChangeBulletAction(int bulletItemDataId_) {
		bulletDataId = bulletItemDataId_;
	}
	
	#region ITriggerAction implementation
	public void Excute (GameObject go)
	{
		GameItem bulletItemData = GameItem.Create(bulletDataId);
		go.SendMessageUpwards(GameMonoMessage.ReloadBullet.ToString(), bulletItemData);
	}
	#endregion
}
