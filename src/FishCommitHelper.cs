/*
 * Submits a finished fishing session for one user. Send first checks the session against the
 * scene's bullet and time limits. On a breach it empties the local session log and shows a tip
 * that returns to the main scene; otherwise it sends the saved session as socket command 29111.
 * The success handler empties the log, keeps the server reply and passes it, tagged with the scene
 * id, to the callback set through SetFinishCallback. That callback must be set before the reply
 * arrives, or nothing is reported.
 */
using System.Collections.Generic;

public class FishCommitHelper
{
    private FishInfo fishInfo_;
    private SystemDelegate.NetDelegate finishCallback_;
    private string userId_ = string.Empty;

	private JsonValue json_ = new JsonValue();

    public FishCommitHelper(FishInfo fishInfo, string userId)
    {
        fishInfo_ = fishInfo;
        userId_ = userId;
    }

    public void Send()
    {
        FishSceneConfig sceneConfig = FishManager.GetInstance().GetFishSceneConfig();
        // The commit stops if used plus remaining bullets exceed the scene maximum, or if used
        // time exceeds its time limit; for example, a limit of 100 with 60 used and 50 left fails.
        if (sceneConfig.bulletMaxCount_ < fishInfo_.GetUsedBullet() + fishInfo_.GetRemainBullet() ||
            sceneConfig.maxFishTime_ < fishInfo_.GetUsedTime())
        {
            // Writing an empty JSON object over the log and passing the path to AddMd5File leaves
            // no session on disk to resume.
            BJUtility.WriteJsonToFile(new JsonValue(), GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
            ConfigFileManager.GetInstance().AddMd5File(GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));

            FishTipPanelController.Create(ReturnMainScene, 
                LanguageManager.GetInstance().GetText("fish_commit_faill_tip"));

            return;
        }

		SocketNetCommand command = new SocketNetCommand(29111, OnCommitFish, OnCommitFishFail);
        JsonValue fishInfoJson = fishInfo_.Save();

		command.AddField("scenId", fishInfo_.GetSceneId());
		command.AddField("id", fishInfo_.GetKey());
        command.AddField("usedBullet", fishInfo_.GetUsedBullet());
        command.AddField("usedFishTime", fishInfo_.GetUsedTime());
		command.SetField(fishInfoJson);

		SocketManager.GetInstance().Send(command);
    }

    private void OnCommitFish(JsonValue json)
    {
        BJDebug.Log(" success commit the score is " + json.Get("score").GetInt());
        BJUtility.WriteJsonToFile(new JsonValue(), GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
        ConfigFileManager.GetInstance().AddMd5File(GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));

		json_ = json;
        FinishCommit(null);
    }

    private void OnCommitFishFail(JsonValue json)
    {
        int code = NetUtility.GetStatusCode(json);
        // Codes 8628 and 8629 also clear the log; -4, -3 and -1 only show a message; any other
        // code shows nothing and is only logged.
        if (code == 8628 || code == 8629)
        {
            BJUtility.WriteJsonToFile(new JsonValue(), GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
            ConfigFileManager.GetInstance().AddMd5File(GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
            FishTipPanelController.Create(ReturnMainScene,
                LanguageManager.GetInstance().GetText("fish_commit_faill_tip"));
        } else if (code == -4)
        {
            FishTipPanelController.Create(ReturnMainScene,
                LanguageManager.GetInstance().GetText(LanguageErrorKey.error_state.ToString()));
        } else if (code == -3)
        {
            FishTipPanelController.Create(ReturnMainScene,
                LanguageManager.GetInstance().GetText(LanguageErrorKey.login_in_other_place.ToString()));
        } else if (code == -1)
        {
            FishTipPanelController.Create(ReturnMainScene,
                LanguageManager.GetInstance().GetText(LanguageErrorKey.net_unknow_error.ToString()));
        }
        BJDebug.Log("fail commit");
    }

    public void FinishCommit(UnityEngine.GameObject go)
    {
		if (finishCallback_ != null)
		{
			// The scene id is added to the stored reply, which is still the empty object from
			// construction if no success has arrived.
			json_.Add("sceneId", fishInfo_.GetSceneId());
            finishCallback_(json_);
		}
    }
	
	public void SetFinishCallback(SystemDelegate.NetDelegate finishCallback)
	{
        finishCallback_ = finishCallback;
	}

	public void ReturnMainScene()
	{
		MainScene mainScene = new MainScene();
        mainScene.Init();
        List<string> openPanel = new List<string>();
        openPanel.Add("GuildJudgePanel");
        mainScene.SetOpenPanelAfterLoadScene(openPanel);
        HTSceneManager.GetInstance().LoadScene(mainScene);
	}
}
