using System;

/// <summary>
/// The result panel. Update shows it once after Init: every ui_result sprite, the lobby and retry
/// buttons (gameplay sprites 35, 36), the stage's kills and gold (text slots 3, 4), and switches on
/// result buttons 8, 9 and 15. It also settles the stage's kills and gold into the save, once,
/// through StageTmpData.Save_Kill_Gold, so a stage that ends here without a pause keeps them.
/// </summary>
[Serializable]
public class GameResult
{
	public int type;
	private bool bShow;

	public virtual void Init(int type)
	{
		this.type = type;
		bShow = false;
	}

	public virtual void Update()
	{
		if (bShow)
			return;
		bShow = true;
		ManagerStage stage = ManagerStage.self;
		stage.tmpData.Save_Kill_Gold();
		for (int i = 0; i < stage.mgrinfo_result.list_sprite.Count; i++)
			stage.mgrinfo_result.list_sprite[i].SetVisible(true);
		stage.mgrinfo_ui.list_sprite[35].SetVisible(true);
		stage.mgrinfo_ui.list_sprite[36].SetVisible(true);
		ManagerText.self.SetText(3, "" + stage.tmpData.kill);
		ManagerText.self.SetText(4, "" + stage.tmpData.gold);
		stage.buttonTouch.Switch(8, true);
		stage.buttonTouch.Switch(9, true);
		stage.buttonTouch.Switch(15, true);
	}
}
