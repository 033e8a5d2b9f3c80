// The cloud part: the pause menu's data panel (counts, times, GUID, last cloud save, cloud save and load buttons).
// A load arrives at the sign "<scene>-<save id>"; those signs are built with the dev menu (Scene.Controls.cs).
using UnityEngine;

public static partial class Scene
{
	static partial void BuildCloud(GameObject root)
	{
		GameObject pause = Find("PauseMenu");
		GameObject panel = MakePanel("DataPanel", pause);
		MakeMenuOpener("DataButton", pause, panel);
		CPauseDataMenuCtrl data = Add<CPauseDataMenuCtrl>(panel);
		data._totalSave = MakeText("TotalSaveText", panel);
		data._gameOver = MakeText("GameOverText", panel);
		data._playTimeText = MakeText("PlayTimeText", panel);
		data._clearTimeText = MakeText("ClearTimeText", panel);
		data._telsavioGuidText = MakeText("GuidText", panel);
		data._lastSavedDateText = MakeText("LastSavedText", panel);
		data._cloudSaveButton = MakeButton("CloudSaveButton", panel);
		data._cloudSaveButton.onClick.AddListener(data.OnCloudSave);
		data._cloudLoadButton = MakeButton("CloudLoadButton", panel);
		data._cloudLoadButton.onClick.AddListener(data.OnCloudLoad_InGame);
		Add<CMenuCloser>(MakeButton("DataCloseButton", panel).gameObject);
	}
}
