/*
 * Runs the level-win summary menu. ShowMenu creates or reactivates the menu from its prefab, links
 * the bridge and labels, and fills score, time, combo and suit info from the game manager and the
 * reward transcript. It then starts two coroutines that animate the rewards. One counts the
 * player's money up by the earned reward. The other steps the suit's xp through each level it
 * passed, counting the earned-xp label down as the bar fills. The click handlers use the manager
 * stored by ShowMenu to open the inventory, post a summary to Facebook or Twitter, or continue to
 * the next stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

[AddComponentMenu("Shatter Crash/GUI Menu Scripts/Game Over Win Summary")]
public class Menu_GameOverWinSummary : CoreMonoBehaviour 
{
	public GameObject Menu_Prefab;
	public GameObject Menu_Root = null;
	
	public UILabel Label_Dyn_Score;
	public UILabel Label_Dyn_LargestCombo;
	public UILabel Label_Dyn_TimeElapsed;
	
	public UILabel Label_Dyn_PlayerMoney;
	public UILabel Label_Dyn_EarnedMoney;
	public UILabel Label_Dyn_EarnedXp;
	
	public UILabel Label_Dyn_SuitTypeName;
	public UILabel Label_Dyn_SuitTypeLevel;
	public UILabel Label_Dyn_SuitTypeXpProgression;
	public UIProgressBar Progress_SuitLevel;
	
	public PlayMakerFSM StanFSM;
	
	protected GameManagerStandard CurrentGameManager;
	
	/// <summary>
	/// {0} is the xp shown within the current level and {1} that level's total range, e.g.
	/// "120/400".
	/// </summary>
	public string String_SuitTypeXpProgressionLabel = "{0}/{1}";
	public string String_MaxLevel = "MAX";
	
	/// <summary>
	/// Seconds to scroll through one full level's xp range; a level that received only part of its
	/// range scrolls for that fraction of the time.
	/// </summary>
	private float TimePerLevelXpAlloc = 1.5f;
	/// <summary>
	/// Lower bound for the whole xp animation; shorter totals are stretched to this by a multiplier
	/// in TickSuitXpCoroutine.
	/// </summary>
	private float MinTotalTimeForXpAlloc = 1f;
	/// <summary>
	/// Passed as the money scroll duration, so the full reward counts up over about this many
	/// seconds.
	/// </summary>
	private float MinTotalTimeForMoneyAlloc = 1f;


	#region Private Functions
	
	protected void CreateMenu()
	{
		if (Menu_Root == null)
		{
			if (Menu_Prefab == null)
			{
				//find the refholder
				MenuPrefabRefHolder modelholderwithrefs = FindObjectOfType<MenuPrefabRefHolder>();
				
				GameObject outobj = null;
				
				// The prefab is looked up once and cached in Menu_Prefab; if none is found, no
				// menu instance is created.
				if (modelholderwithrefs.GetMenuPrefabForMenu(EMenuType.GameOverWin, out outobj, true) == true)
				{
					Menu_Prefab = outobj;
				}
				else
				{
					Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.GameOverWin);
				}
			}
			
			if (Menu_Prefab != null)
			{
				UIRoot root = NGUIHelpers.GetFirstUIRoot();
				
				Menu_Root = NGUITools.AddChild(root.gameObject, Menu_Prefab);
			}
		}
	}
	
	private void LinkToBridge()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		Menu_GameOverWinSummary_Bridge bridge = refholder.GetComponentFromRefGameObject<Menu_GameOverWinSummary_Bridge>("bridge.to.menu");
		
		bridge.MenuLogic = this;
	}
	
	protected void LinkToMenuElements()
	{
		GameObjRefHolder refholder = Menu_Root.GetComponent<GameObjRefHolder>();
		
		// Labels assigned in the inspector are kept; only empty fields are filled from the ref
		// holder's named entries.
		if (Label_Dyn_Score == null)
			Label_Dyn_Score = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.score.display");
		
		if (Label_Dyn_LargestCombo == null)
			Label_Dyn_LargestCombo = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.largest.combo");
		
		
		if (Label_Dyn_TimeElapsed == null)
			Label_Dyn_TimeElapsed = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.time.elapsed");
		
		
		if (Label_Dyn_PlayerMoney == null)
			Label_Dyn_PlayerMoney = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.player.money");
		
		
		if (Label_Dyn_EarnedMoney == null)
			Label_Dyn_EarnedMoney = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.earned.countdown.money");
		
		if (Label_Dyn_EarnedXp == null)
			Label_Dyn_EarnedXp = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.earned.countdown.xp");
		
		
		if (Label_Dyn_SuitTypeName == null)
			Label_Dyn_SuitTypeName = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.type.name");
		
		if (Label_Dyn_SuitTypeLevel == null)
			Label_Dyn_SuitTypeLevel = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.type.level");
		
		if (Label_Dyn_SuitTypeXpProgression == null)
			Label_Dyn_SuitTypeXpProgression = refholder.GetComponentFromRefGameObject<UILabel>("label.dyn.suit.type.xp.progression");
		
		if (Progress_SuitLevel == null)
			Progress_SuitLevel = refholder.GetComponentFromRefGameObject<UIProgressBar>("progress.suit.level");
		
		
	}
	#endregion
	
	#region Public API Functions
	
	public GameObject GetMenuRoot()
	{
		return Menu_Root;
	}
	
	//called externally to be shown. Stage flow control is responsible for always keeping this ready just in case, calling LinkToBridge then GetMenuRoot
	public void ShowMenu(GameManagerStandard manager, List<RewardAndUnlockTranscript> rewardTranscript)
	{
		// Only logged; execution continues and the manager is dereferenced further down.
		if (manager == null)
		{
			Debug.LogError("No valid game manager given to game over win menu, crash is likely to ensue");
		}
		
		CurrentGameManager = manager;

		
		// Captured before creating or activating the menu, so its panels are moved in front
		// starting from the depth that was free beforehand.
		int prevPanelDepth = UIPanel.nextUnusedDepth;
		
		if (Menu_Root == null)
		{
			this.CreateMenu();
			
		}
		else
		{
			NGUITools.SetActive(Menu_Root, true);
		}
		
		
		// Linking reads Menu_Root's GameObjRefHolder, so it has to follow CreateMenu.
		this.LinkToBridge();
		this.LinkToMenuElements();
		
		NGUIHelpers.MovePanelHierarchyToFront(Menu_Root, prevPanelDepth);	
		
		Label_Dyn_Score.text = manager.GetPlayerScore().ToString();
		
		Label_Dyn_TimeElapsed.text = CreateTimeStringForSeconds(manager.PlayerInControllerTime);
		
		//set up the largest combo display and hud label
		Label_Dyn_LargestCombo.text = manager.GameStatContainer.STAT_HighestComboDirectShapeCount.ToString();	
				
		
		// Both lists are filtered from the transcript by record type. Element 0 of each is read
		// directly, so the transcript must hold at least one xp record and one money record.
		List<RewardAndUnlockTranscript> xpgivingset = RewardAndUnlockTranscript.GetPointerListOfRecordsOfType(ERewardUnlockTranscriptType.SuitTypeXpApplication, rewardTranscript);
		List<RewardAndUnlockTranscript> moneygivingset = RewardAndUnlockTranscript.GetPointerListOfRecordsOfType(ERewardUnlockTranscriptType.RewardedMoney, rewardTranscript);
		
		//oldmoneystamp
		Label_Dyn_PlayerMoney.text = moneygivingset[0].PlayerStartMoney.ToString();
		
		Label_Dyn_EarnedMoney.text = moneygivingset[0].MoneyReward.ToString();
		
		Label_Dyn_EarnedXp.text = xpgivingset[0].SuitXpRewardSummary.TotalXpToApply.ToString();
		
		uint suitlevelinitial = xpgivingset[0].SuitXpRewardSummary.InitialSuitLevel;
		uint MaxSuitLevel = SuitStaticDataTable.Data.GetHighestLevelForSuitType(xpgivingset[0].SuitType);
		
		
		// At max level there is no next level to fill, so the label shows String_MaxLevel and the
		// bar is full. Otherwise the first per-level allocation gives the starting xp and that
		// level's range.
		if (MaxSuitLevel == suitlevelinitial)
		{
			Label_Dyn_SuitTypeXpProgression.text = String_MaxLevel;
			Progress_SuitLevel.value = 1.0f;
		}
		else
		{
			int overallstart = xpgivingset[0].SuitXpRewardSummary.PerLevelAllocation[0].SuitLevelStartXp;
			int overallend = xpgivingset[0].SuitXpRewardSummary.PerLevelAllocation[0].SuitLevelTotalXpRange;
			
			Label_Dyn_SuitTypeXpProgression.text = string.Format(String_SuitTypeXpProgressionLabel, overallstart, overallend);
		}
		
		Label_Dyn_SuitTypeName.text = SuitStaticData.GetSuitNameForType(xpgivingset[0].SuitType);
		Label_Dyn_SuitTypeLevel.text = string.Format("Level {0}", suitlevelinitial);

		
		//the suit level counter starts from any level we start at, because we will then count up
		
				foreach(PlayMakerFSM fsm in PlayMakerFSM.FsmList)
				if (fsm != null) 
						fsm.SendEvent("MoveStanToFrontAndCenter");
		
		// The coroutines run concurrently. Money starts counting after 1.75 s and xp after 3.25 s,
		// so with the 1 s money duration the money count is finished before xp starts.
		base.StartCoroutine(TickMoneyEarnedCoroutine(moneygivingset[0], 1.75f, MinTotalTimeForMoneyAlloc));
		base.StartCoroutine(TickSuitXpCoroutine(xpgivingset[0].SuitXpRewardSummary, 3.25f));
		
		ManagerAnalyticsSystem.GetManager().LogEvent(EAnalyticEvent.ShowGameWinMenu);

		
	}

	/// <summary>
	/// Truncates to whole seconds, formats with the TimeSpan "c" pattern, then drops a leading
	/// "00:" hour part. For example, 75.9 gives "00:01:15" and then "01:15", while 3725 keeps
	/// "01:02:05".
	/// </summary>
	private string CreateTimeStringForSeconds(float p)
	{
		TimeSpan tspan = new TimeSpan(0, 0, (int)p);
		
			
		string prettytime = string.Format("{0:c}", tspan);
		
		//HACK if our config does not want hours, this will work. Throw in a tostring override
		//to introduce force format hours for file display
		
		bool hideHours = true;
		
		if (hideHours == true)
		{
			if (prettytime.StartsWith("00:"))
			{
				prettytime = prettytime.Remove(0, 3);
			}
		}
		
		return prettytime;
	}
	
	/// <summary>
	/// For each per-level allocation, this shows the level, jumps to that level's start xp and
	/// counts up to its end xp, lowering the earned-xp label by the same steps. It does nothing
	/// when no xp was applied to the suit.
	/// </summary>
	IEnumerator TickSuitXpCoroutine(SuitTypeXpAllocationSummary summary, float initialDelayBeforeScrolling)
	{
		bool didInitialDelay = false;
		
		int currentDisplayedXpOnSuit = 0;
		
		
		//so we need to base given on pct of level actually given, since we cant animate it backwards
		//if less was applied. likewise we need to keep track of the actual player gained xp and the level it was given on, and count it down as each level is completed so
		//we do xp applied multiplied by this to get the correct amount we need to show on the earned ticker
		
		int xpTotalCountdown = summary.TotalXpToApply;
		
		if (summary.TotalXpAppliedToSuit > 0)
		{
			float HACK_MultiplierToGiveMinTimes = 1.0f; //modified if we need to force the xp award to take the min time
		
			//pre compute total time
			float totalDisplayTime = 0.0f;	
			// Sums each level's share of the animation time: TimePerLevelXpAlloc times the
			// fraction of the range applied. A zero range is treated as 1. For example, 50% of one
			// level and 10% of the next give 0.75 + 0.15 = 0.9 s.
			foreach(SuitTypePerLevelXpAllocation xplevel in summary.PerLevelAllocation)
			{
				float suittotalXpRange = (xplevel.SuitLevelTotalXpRange != 0) ? xplevel.SuitLevelTotalXpRange : 1.0f;
				float pctXpApplied = Mathf.Clamp01(xplevel.XpAppliedInSuitLevel / suittotalXpRange );
			
				totalDisplayTime += pctXpApplied * TimePerLevelXpAlloc;
			}
		
			//check its over the minimum
			if (totalDisplayTime < MinTotalTimeForXpAlloc && totalDisplayTime > 0.0f)
			{
				HACK_MultiplierToGiveMinTimes = MinTotalTimeForXpAlloc / totalDisplayTime;
			}
			
			foreach(SuitTypePerLevelXpAllocation xplevel in summary.PerLevelAllocation)
			{
				//note we finish at end xp of the allocation, which may be lower than this levels max xp
				//but will count up to the level ups before it
				
				Label_Dyn_SuitTypeLevel.text = string.Format("Level {0}", xplevel.SuitLevel);
			
				// Each level restarts from its own start xp, so levels after the first begin from
				// the start of the new level.
				currentDisplayedXpOnSuit = xplevel.SuitLevelStartXp;
				
				
				
				float suitTotalXpRange =  (xplevel.SuitLevelTotalXpRange != 0) ? xplevel.SuitLevelTotalXpRange : 1.0f;

				float progressval = Mathf.Clamp01((float)currentDisplayedXpOnSuit / suitTotalXpRange)  ;
				
				Label_Dyn_SuitTypeXpProgression.text = string.Format(String_SuitTypeXpProgressionLabel, currentDisplayedXpOnSuit, xplevel.SuitLevelTotalXpRange);
				Label_Dyn_EarnedXp.text =  xpTotalCountdown.ToString();
				Progress_SuitLevel.value = progressval;
				
				// The initial delay is applied once, before the first level scrolls; every later
				// level is a level-up, so its label is punched instead.
				if (didInitialDelay == false)
				{
					if (initialDelayBeforeScrolling > 0f)
					{
						yield return new WaitForSeconds(initialDelayBeforeScrolling);
					}
					
					didInitialDelay = true;
				}
				else
				{
					//punch the level up label once we actually rollover on the level tick
					PunchScale.Do(Label_Dyn_SuitTypeLevel.gameObject, new Vector3(0.35f, 0.35f, 0), 0.75f, 0);
				}
				
				// Speed is one full level range per TimePerLevelXpAlloc × multiplier seconds, so a
				// partial level ends sooner. With range 400 and multiplier 1, this is about 267 xp
				// per second.
				float amountPerSecPerLevel =  xplevel.SuitLevelTotalXpRange / (TimePerLevelXpAlloc  * HACK_MultiplierToGiveMinTimes);
				
				float timeSpentScrolling = 0f;
				
				System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
				
				while (currentDisplayedXpOnSuit < xplevel.SuitLevelEndXp)
				{
					// The stopwatch measures the real time each wait took, so the increment
					// follows actual elapsed time rather than the nominal 0.02 s.
					sw.Start();
					yield return new WaitForSeconds(.020f);
					sw.Stop();
					
					
					float ticktime = (float)sw.Elapsed.TotalSeconds;
					sw.Reset();
					
					timeSpentScrolling += ticktime;
					
					int xpToAdd = Mathf.CeilToInt(amountPerSecPerLevel * ticktime);
					
					//At the very least, we tick up by 1
					xpToAdd = Mathf.Max(1, xpToAdd);
					
					int newcurrent = currentDisplayedXpOnSuit + xpToAdd;
					
					// Clamps the last step to the level's end xp and shrinks xpToAdd to match, so
					// the earned countdown stays in step with what was added.
					if (newcurrent > xplevel.SuitLevelEndXp)
					{
						xpToAdd = xplevel.SuitLevelEndXp - currentDisplayedXpOnSuit;
						newcurrent = xplevel.SuitLevelEndXp;
					}
					
					currentDisplayedXpOnSuit = newcurrent;
					
					
					//handle total remaining counter
					
					xpTotalCountdown -=xpToAdd;
					
					progressval = Mathf.Clamp01((float)currentDisplayedXpOnSuit / (float)xplevel.SuitLevelTotalXpRange);
					
					Label_Dyn_SuitTypeXpProgression.text = string.Format(String_SuitTypeXpProgressionLabel, currentDisplayedXpOnSuit, xplevel.SuitLevelTotalXpRange);
					
					Label_Dyn_EarnedXp.text = xpTotalCountdown.ToString();
					
					Progress_SuitLevel.value = progressval;
			
				}
	
			}
			
			PunchScale.Do(Label_Dyn_EarnedXp.gameObject, new Vector3(0.65f, 0.65f, 0), 0.75f, 0);
			PunchScale.Do(Label_Dyn_SuitTypeXpProgression.gameObject, new Vector3(0.65f, 0.65f, 0), 0.75f, 0);
			
			// A suit that ended on its max level shows String_MaxLevel instead of numbers once
			// scrolling is done.
			uint MaxSuitLevel = SuitStaticDataTable.Data.GetHighestLevelForSuitType(summary.SuitToApply);
			
			if (summary.EndingSuitLevel == MaxSuitLevel)
			{
				Label_Dyn_SuitTypeXpProgression.text = String_MaxLevel;
			}

			yield return new WaitForSeconds(0.5f);
		}
		
	}
	
	/// <summary>
	/// Counts the player-money label up from the start balance while counting the earned label down
	/// to zero, over timeToMoneyScrolling seconds after the initial delay. It is skipped when the
	/// record is null or the reward is not positive.
	/// </summary>
	IEnumerator TickMoneyEarnedCoroutine(RewardAndUnlockTranscript moneyGiving, float initialDelayBeforeScrolling, float timeToMoneyScrolling)
	{
		if (moneyGiving != null && moneyGiving.MoneyReward > 0)
		{
			int playerMoneyDisplay = moneyGiving.PlayerStartMoney;
			
			Label_Dyn_PlayerMoney.text = playerMoneyDisplay.ToString();

			if (initialDelayBeforeScrolling > 0f)
			{
				yield return new WaitForSeconds(initialDelayBeforeScrolling);
			}
		
			// A zero duration is replaced by 1 s so the rate below is defined.
			if (timeToMoneyScrolling == 0f)
				timeToMoneyScrolling = 1f;
		
			// For example, a reward of 100 over 1 s is 100 per second, so a tick of about 0.02 s
			// adds ceil(2.0…), 2 or 3, and never less than 1.
			float amountPerSec = moneyGiving.MoneyReward / timeToMoneyScrolling;
			
			float timeSpentScrolling = 0f;
			
			System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
			
			int moneyAdded = 0;
		
			while (moneyAdded < moneyGiving.MoneyReward)
			{
				sw.Start();
				yield return new WaitForSeconds(.020f);
				sw.Stop();
			
				float ticktime = (float)sw.Elapsed.TotalSeconds;
				sw.Reset();
			
				timeSpentScrolling += ticktime;
				
				int moneyToAdd = Mathf.CeilToInt(amountPerSec * ticktime);
				
				//At the very least, we tick up by 1
				moneyToAdd = Mathf.Max(1, moneyToAdd);
				
				int newcurrent = moneyAdded + moneyToAdd;
				
				// The final step is clamped so moneyAdded ends exactly at the reward.
				if (newcurrent > moneyGiving.MoneyReward)
				{
					moneyToAdd = moneyGiving.MoneyReward - moneyAdded;
					newcurrent = moneyGiving.MoneyReward;
				}
				
				moneyAdded += moneyToAdd;
				
				playerMoneyDisplay = moneyGiving.PlayerStartMoney + moneyAdded;
				
				Label_Dyn_PlayerMoney.text = playerMoneyDisplay.ToString();
				
				int countdownDisplay = moneyGiving.MoneyReward - moneyAdded;
				
				Label_Dyn_EarnedMoney.text = countdownDisplay.ToString();
			}
		
			// Written again after the loop so the labels end at zero earned and at start balance
			// plus reward.
			Label_Dyn_EarnedMoney.text = "0";
			
			playerMoneyDisplay = moneyGiving.PlayerStartMoney + moneyAdded;
			
			Label_Dyn_PlayerMoney.text = playerMoneyDisplay.ToString();
		
			PunchScale.Do(Label_Dyn_PlayerMoney.gameObject, new Vector3(0.65f, 0.65f, 0), 0.75f, 0);
		}
	}
	
		
	
	/// <summary>
	/// Opens the inventory menu component on this same GameObject, added if missing, passing the
	/// current player's suit config and the profile singleton.
	/// </summary>
	public void ClickedInventory()
	{
		Debug.Log("Inventory");

		Menu_InventoryAndSuits menu = GameObjectHelpers.FindOrCreateComponentOnGameObject<Menu_InventoryAndSuits>(MyGameObject);
		menu.ShowMenu(CurrentGameManager.GetPlayer1Effects().GetPlayerSuitConfig(), HACK_ProfileManagerSingleton.Instance);
	}
	
	/// <summary>
	/// Builds a message from the node's display name ("unknown" when there is no node data), score,
	/// largest combo and formatted play time, then hands it to the Facebook manager.
	/// </summary>
	public void ClickedPostToFacebook()
	{
		NodeDataContainer nodedat = CurrentGameManager.GetNodeConfigData();
		
		string zonename = "unknown";
		
		if (nodedat != null)
		{
			zonename = nodedat.NodeDisplayName;
		}
		
		int score = CurrentGameManager.GetPlayerScore();
		
		int largestcombo = CurrentGameManager.GameStatContainer.STAT_HighestComboDirectShapeCount;
		
		string timestring = CreateTimeStringForSeconds(CurrentGameManager.PlayerInControllerTime);
		
		//score, time, combo
		string final = string.Format("I completed {0} with {1} points and a {2} shape combo in {3} in {4}", zonename, score, largestcombo, timestring, RewardAndUnlockTranscript.GameNameExclaim);
		Debug.LogWarning(SyratorDebug.GetCallingMethodName(true)+"HUGE HACK FOR ANDROID POSTING - Changing GUI camera depth");
		// The first UI camera's depth rises by 2 on each post call.
		NGUIHelpers.GetFirstUICamera().cachedCamera.depth += 2;
		SyratorFacebookManager.GetManager().PostMessage(final);
	
		Debug.Log("Posting To facebook msg size:" + final.Length+" ("+final+")");


	}
	
	/// <summary>
	/// Same message as the Facebook post, with "pts" instead of "points", sent as a tweet tagged
	/// with the TweetedGameWin analytics event.
	/// </summary>
	public void ClickedPostToTwitter()
	{
		NodeDataContainer nodedat = CurrentGameManager.GetNodeConfigData();
		
		string zonename = "unknown";
		
		if (nodedat != null)
		{
			zonename = nodedat.NodeDisplayName;
		}
		
		int score = CurrentGameManager.GetPlayerScore();
		
		int largestcombo = CurrentGameManager.GameStatContainer.STAT_HighestComboDirectShapeCount;
		
		string timestring = CreateTimeStringForSeconds(CurrentGameManager.PlayerInControllerTime);
		
		//score, time, combo
		string final = string.Format("I completed {0} with {1} pts and a {2} shape combo in {3} in {4}", zonename, score, largestcombo, timestring, RewardAndUnlockTranscript.GameNameExclaim);
		Debug.LogWarning(SyratorDebug.GetCallingMethodName(true)+" HUGE HACK FOR ANDROID POSTING - Changing GUI camera depth");
		NGUIHelpers.GetFirstUICamera().cachedCamera.depth += 2;
		SyratorTwitterManager.GetManager().SendTweet(final,EAnalyticEvent.TweetedGameWin);
		
		Debug.Log("Posting to twitter msg size:" + final.Length + " ("+final+")");	
	}
	
	/// <summary>
	/// Loads the mainframe scene by name when there is no manager or the manager reports no next
	/// stage.
	/// </summary>
	public void ClickedContinue()
	{
		bool anyNextStage = false;

		Debug.Log("Continue");
		
		if (CurrentGameManager != null)
		{
			anyNextStage = CurrentGameManager.ContinueStoryModeAfterWin();
		}
		
		if (anyNextStage == false)
		{
			Debug.LogWarning("Used emergency load to mainframe scene because no current game manaager");
			Application.LoadLevel("LoadToMainframeSelectionScene");
		}
		
	}
	
	#endregion
	
}
