/*
 * Decides which numbered tutorial menu to open at three points of play: before a node's game
 * starts, at game over before the completion screen, and when a mainframe screen opens. The three
 * entry points that open menus do nothing when the profile has tutorials disabled. For each
 * tutorial id they ask the profile whether it is still due and open the matching menu through
 * HACK_TutorialHelper. They mark the id viewed only if a menu with a root really opened.
 * ShowInitialTutorialAndStoryForNode must run before the game-over methods, because it stores the
 * game manager they read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using HutongGames.PlayMaker;

//class to handle logic for which tutorials need to be shown when, so we don't have to muddy up the actual game manager code.

[AddComponentMenu("Shatter Crash/Tutorial Display Helper")]
public class TutorialDisplayHelper : CoreMonoBehaviour {
	/// <summary>
	/// Set by ShowInitialTutorialAndStoryForNode; the game-over methods dereference it, so calling
	/// them first throws a NullReferenceException.
	/// </summary>
	private GameManagerStandard GameManager;
	/// <summary>
	/// Non-null while a game-over tutorial is open; ShowTutorialBeforeCompletion waits on it and
	/// TutorialGenericClosedGameOver clears it.
	/// </summary>
	private Menu_TutorialGeneric GameOverTutorialOpen;


	/// <summary>
	/// Opens at most one menu per call, chosen by mainframe and node: 4/1 gives set 1, 4/2 set 2,
	/// 1/1 set 4, 1/2 set 7, 1/5 set 9. For example, mainframe 1 node 5 with Tutorial9 still due
	/// returns true with "Tutorial Set 9". Any other node, or a menu that fails to open, returns
	/// false and leaves tutorialName as "None".
	/// </summary>
	public bool ShowInitialTutorialAndStoryForNode(GameManagerStandard manager, ProfileManager playerProfile, out string tutorialName) {
		bool shownTutorial = false;
		tutorialName = "None";
		// Stored before the disabled check, so the game-over methods still have a manager when
		// tutorials are off.
		this.GameManager = manager;

		if (!playerProfile.TutorialsDisabled()) {
			MainframeNodeAttemptInfo nodeInfo = manager.GetNodeAttemptInfo();
			
			int mainframeIDPlayerIsConnectedTo = nodeInfo.MainframeID;
			int nodeIDPlayerIsConnectedTo = nodeInfo.NodeID;
					
			if (mainframeIDPlayerIsConnectedTo == 4 && nodeIDPlayerIsConnectedTo == 1) {
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial1)) {
					bool retVal = this.ShowTutorialMenuPreGameStart(EMenuType.TutorialSet1);
					if (retVal) {
						tutorialName = "Tutorial Set 1";
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial1);
					}
					shownTutorial = retVal;
				}
				
			}
			else if (mainframeIDPlayerIsConnectedTo == 4 && nodeIDPlayerIsConnectedTo == 2) {
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial2)) {
					bool retVal = this.ShowTutorialMenuPreGameStart(EMenuType.TutorialSet2);
					if (retVal) {
						tutorialName = "Tutorial Set 2";
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial2);
					}
					shownTutorial = retVal;
				}
			}
			else if (mainframeIDPlayerIsConnectedTo == 1 && nodeIDPlayerIsConnectedTo == 1) {
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial4)) {
					bool retVal = this.ShowTutorialMenuPreGameStart(EMenuType.TutorialSet4);
					if (retVal) {
						tutorialName = "Tutorial Set 4";

						playerProfile.SetTutorialViewed(ETutorialId.Tutorial4);
					}
					shownTutorial = retVal;
				}
			}
			else if (mainframeIDPlayerIsConnectedTo == 1 && nodeIDPlayerIsConnectedTo == 2) {
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial7)) {
					bool retVal = this.ShowTutorialMenuPreGameStart(EMenuType.TutorialSet7);
					if (retVal) {
						tutorialName = "Tutorial Set 7";
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial7);
					}
					shownTutorial = retVal;
				}
			}
			else if (mainframeIDPlayerIsConnectedTo == 1 && nodeIDPlayerIsConnectedTo == 5) {
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial9)) {
					bool retVal = this.ShowTutorialMenuPreGameStart(EMenuType.TutorialSet9);
					if (retVal) {
						tutorialName = "Tutorial Set 9";
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial9);
					}
					shownTutorial = retVal;
				}
			}
		}

		return shownTutorial;
	}

	private bool ShowTutorialMenuPreGameStart(EMenuType tutorial) {
		Menu_TutorialGeneric menuComponent = HACK_TutorialHelper.OpenTutorialMenu(tutorial, this.TutorialGenericClosedPreGameStart);
		// A menu counts as opened only when both the component and its Menu_Root exist; otherwise
		// the caller leaves the tutorial unviewed.
		if (menuComponent != null && menuComponent.Menu_Root != null) {
			//opened menu.
			return true;
		}
		else {
			return false;
		}
	}

	private void TutorialGenericClosedPreGameStart(EMenuType menuType, Menu_TutorialGeneric menuComponent) {

		// Pops one game halt state change each time a pre-game tutorial menu closes.
		this.GameManager.PopGameHaltStateChange();
	}






	/// <summary>
	/// Does not consult the profile, so true only means a tutorial could apply: any loss, or a win
	/// on mainframe 1 node 1 or 2. For example, a win on mainframe 1 node 5 returns false.
	/// </summary>
	public bool WantsToShowTutorialScreenBeforeCompletionScreen(bool won, NotificationEndGameWithWinArgs args) {
		
		MainframeNodeAttemptInfo nodeInfo = GameManager.GetNodeAttemptInfo();
		
		int mainframeIDPlayerIsConnectedTo = nodeInfo.MainframeID;
		int nodeIDPlayerIsConnectedTo = nodeInfo.NodeID;
		
		if (won) {
			if (mainframeIDPlayerIsConnectedTo == 1 && (nodeIDPlayerIsConnectedTo == 1 || nodeIDPlayerIsConnectedTo == 2)) {

				return true;
			}
		}
		else {
			//any loss can show a tutorial.
			return true;
		}

		return false;
	}


	private bool ShowTutorialMenuGameOver(EMenuType tutorial) {
		Menu_TutorialGeneric menuComponent = HACK_TutorialHelper.OpenTutorialMenu(tutorial, this.TutorialGenericClosedGameOver);
		if (menuComponent != null && menuComponent.Menu_Root != null) {
			//opened menu.
			this.GameOverTutorialOpen = menuComponent;
			return true;
		}
		else {
			return false;
		}
	}

	private void TutorialGenericClosedGameOver(EMenuType menuType, Menu_TutorialGeneric menuComponent) {
		// Clears only when the closed menu is the stored one, so closing some other menu does not
		// end the wait.
		if (menuComponent == this.GameOverTutorialOpen) {
			this.GameOverTutorialOpen = null;
		}
	}
	
	/// <summary>
	/// Coroutine mapping a win on 1/1 to set 5, a win on 1/2 to set 8, and any loss to set 12. The
	/// id is marked viewed as soon as the menu opens, before the wait. If the menu fails to open, a
	/// warning is logged and the coroutine ends at once.
	/// </summary>
	public IEnumerator ShowTutorialBeforeCompletion(bool won, ProfileManager playerProfile, NotificationEndGameWithWinArgs args) {
		if (!playerProfile.TutorialsDisabled()) {

			MainframeNodeAttemptInfo nodeInfo = GameManager.GetNodeAttemptInfo();
			
			int mainframeIDPlayerIsConnectedTo = nodeInfo.MainframeID;
			int nodeIDPlayerIsConnectedTo = nodeInfo.NodeID;
			
			if (won) {
				if (mainframeIDPlayerIsConnectedTo == 1 && nodeIDPlayerIsConnectedTo == 1) {
					//show tutorial on node 1 upon victory.
					if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial5)) {
						if (this.ShowTutorialMenuGameOver(EMenuType.TutorialSet5)) {
							//wait until we're done.
							playerProfile.SetTutorialViewed(ETutorialId.Tutorial5);
							// Rechecks every half second of scaled game time until the close
							// callback sets the field to null.
							while (this.GameOverTutorialOpen != null) {
								yield return new WaitForSeconds(0.5f);
							}
						}
						else {
							Debug.LogWarning("Failed to open Tutorial menu 5");
						}
					}
				}
				else if (mainframeIDPlayerIsConnectedTo == 1 && nodeIDPlayerIsConnectedTo == 2) {
					//show tutorial on node 2 upon victory.
					if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial8)) {
						if (this.ShowTutorialMenuGameOver(EMenuType.TutorialSet8)) {
							//wait until we're done.
							playerProfile.SetTutorialViewed(ETutorialId.Tutorial8);
							while (this.GameOverTutorialOpen != null) {
								yield return new WaitForSeconds(0.5f);
							}
						}
						else {
							Debug.LogWarning("Failed to open Tutorial menu 8");
						}
					}
				}
			}
			else {
				//all losses show a tutorial.
				if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial12)) {
					if (this.ShowTutorialMenuGameOver(EMenuType.TutorialSet12)) {
						//wait until we're done.
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial12);
						while (this.GameOverTutorialOpen != null) {
							yield return new WaitForSeconds(0.5f);
						}
					}
					else {
						Debug.LogWarning("Failed to open Tutorial menu 12");
					}
				}
			}
		}
	}






	

	/// <summary>
	/// Unlike the pre-game check, this can open several menus in one call. Set 3 opens whenever it
	/// is due, set 6 after completing 1/1, set 10 after 1/5, and set 11 when the last result
	/// unlocked a suit attachment. Returns true if at least one opened.
	/// </summary>
	public bool ShowTutorialMenuOnMainframeOpen(int completedMainframeID, int completedNodeID, MainframeNodeAttemptInfo.MainframeNodeAttemptResultInfo lastNodeResultInfo, MainframeNodesMenuGroup currentMainframeVisGroup, ProfileManager playerProfile) {

		int tutorialsToOpen = 0;
		if (!playerProfile.TutorialsDisabled()) {
			if (playerProfile.ShouldShowTutorial(ETutorialId.Tutorial3)) {
				bool retVal = ShowTutorialMenuInMainframe(EMenuType.TutorialSet3);
				if (retVal) {
					playerProfile.SetTutorialViewed(ETutorialId.Tutorial3);
					tutorialsToOpen++;
				}
			}

			if ((completedMainframeID == 1 && completedNodeID == 1) && playerProfile.ShouldShowTutorial(ETutorialId.Tutorial6)) {
				bool retVal = ShowTutorialMenuInMainframe(EMenuType.TutorialSet6);
				if (retVal) {
					playerProfile.SetTutorialViewed(ETutorialId.Tutorial6);
					tutorialsToOpen++;
				}
			}
			if ((completedMainframeID == 1 && completedNodeID == 5) && playerProfile.ShouldShowTutorial(ETutorialId.Tutorial10)) {
				bool retVal = ShowTutorialMenuInMainframe(EMenuType.TutorialSet10);
				if (retVal) {
					playerProfile.SetTutorialViewed(ETutorialId.Tutorial10);
					tutorialsToOpen++;
				}
			}
			
			//if we completed a mission and it gave us a suit attachment and we haven't already seen the suit attachment screen, show it.
			if (lastNodeResultInfo != null && lastNodeResultInfo.Setup && lastNodeResultInfo.RewardTranscript != null) {
				bool hasSuitAttachmentInTranscript = false;
				foreach (RewardAndUnlockTranscript transcript in lastNodeResultInfo.RewardTranscript) {
					if (transcript != null && transcript.RecordType == ERewardUnlockTranscriptType.UnlockedSuitAttachment) {
						hasSuitAttachmentInTranscript = true;
						break;
					}
				}
				if (hasSuitAttachmentInTranscript && playerProfile.ShouldShowTutorial(ETutorialId.Tutorial11)) {
					bool retVal = ShowTutorialMenuInMainframe(EMenuType.TutorialSet11);
					if (retVal) {
						playerProfile.SetTutorialViewed(ETutorialId.Tutorial11);
						tutorialsToOpen++;
					}
				}
			}

			
		}
		
		
		
		if (tutorialsToOpen > 0) {
			return true;
		}
		else {
			return false;
		}
	}
	/// <summary>
	/// Passes no close callback, so nothing waits for these menus or pops halt state when they
	/// close.
	/// </summary>
	public static bool ShowTutorialMenuInMainframe(EMenuType tutorial) {
		Menu_TutorialGeneric menuComponent = HACK_TutorialHelper.OpenTutorialMenu(tutorial, null);
		if (menuComponent != null && menuComponent.Menu_Root != null) {
			//opened menu.
			return true;
		}
		else {
			return false;
		}
	}
}
