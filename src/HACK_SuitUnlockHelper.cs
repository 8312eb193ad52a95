using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static helpers that read and change the signed-in player's saved suit records against the rows
/// in SuitStaticDataTable. A suit counts as unlocked only when its saved LastSuitLevelUnlocked is
/// above SuitContants.SuitLevelInvalid.
/// </summary>
public static class HACK_SuitUnlockHelper
{
	/// <summary>
	/// ST_Default is always usable and needs no saved record. Juggernaut and Guardian need an
	/// unlocked saved record. Any other enum value is never usable.
	/// </summary>
	public static bool IsSuitTypeAvailableForUse(ESuitType suitType, ProfileManager playerProfile)
	{
		bool returnVal = false;

		switch( suitType )
		{
			case ESuitType.ST_Default:
				returnVal = true;
				break;

			case ESuitType.ST_Juggernaut:
			case ESuitType.ST_Guardian:
				returnVal = IsSuitTypeUnlockedForPlayer( suitType, playerProfile ); 
				break;

				default:
				returnVal = false;
				break;
		}

		return returnVal;
	}

	/// <summary>
	/// Returns false only when the saved level has no static row. A locked or missing suit still
	/// returns true with SuitTypeLockedToPlayer set, so callers must read that flag rather than the
	/// return value.
	/// </summary>
	public static bool GetNextSuitLevelPlayerInfo(ESuitType suitType, ProfileManager playerProfile, out NextSuitLevelPlayerSummary nextSuitInfo )
	{
		bool returnVal = false;
		nextSuitInfo = new NextSuitLevelPlayerSummary();
		nextSuitInfo.SuitType = suitType;

		// The default suit is reported at level 1 with no higher level, whether or not a saved
		// record exists.
		if( suitType == ESuitType.ST_Default )
		{
			nextSuitInfo.SuitTypeLockedToPlayer = false;
			nextSuitInfo.HigherLevelExists = false;
			nextSuitInfo.PlayerCurrentSuitLevel = 1;
			returnVal = true;
		}
		else
		{
			SuitTypeSavedData retrievedSuitInfo = null;
			if( GetSuitTypeSavedDataForSignedInPlayer(suitType,
													playerProfile,
													out retrievedSuitInfo ) )
			{
				uint currentSuitLevel = retrievedSuitInfo.LastSuitLevelUnlocked;
				uint currentSuitTypeXp = retrievedSuitInfo.SuitTypeExpGainedCurrentLevel; //just a local reference for readability
				nextSuitInfo.PlayerCurrentSuitLevel = currentSuitLevel;

				// A record at or below the invalid level exists but is still locked.
				if( retrievedSuitInfo.LastSuitLevelUnlocked > SuitContants.SuitLevelInvalid )
				{
					uint highestAvailableSuitLevel = SuitStaticDataTable.Data.GetHighestLevelForSuitType(suitType);

					if( currentSuitLevel < highestAvailableSuitLevel )
					{
						SuitStaticData currentSSD = null;
						if( SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel(suitType, currentSuitLevel, out currentSSD ) )
						{
							nextSuitInfo.SuitTypeLockedToPlayer = false;
							nextSuitInfo.HigherLevelExists = true;
							nextSuitInfo.NextHigherLevelSuitLevel = currentSuitLevel+1;
							nextSuitInfo.PlayerCurrentSuitLevel = currentSuitLevel;
							nextSuitInfo.PlayerCurrentLevelSuitTypeExp = currentSuitTypeXp;
							// The cost comes from the current level's row, not the next one: a
							// Juggernaut at level 3 needs 1500 to reach level 4.
							nextSuitInfo.TotalSuitTypeExpToNextLevel = currentSSD.SuitTypeExpToUnlockNextLevel;
							returnVal = true;
						}
						else
						{
							Debug.LogError("Huge error, suit level " + currentSuitLevel + " not defined for suit type " + suitType );
							returnVal = false;
						}
					}
					else
					{
						nextSuitInfo.SuitTypeLockedToPlayer = false;
						nextSuitInfo.HigherLevelExists = false;
						returnVal = true;
					}
				}
				else
				{
					nextSuitInfo.SuitTypeLockedToPlayer = true;
					nextSuitInfo.HigherLevelExists = false;
					returnVal = true;
				}
			}
			else
			{
				// Also reached when playerProfile is null or the inventory has no record for this
				// type. The level is then reported as SuitLevelInvalid.
				nextSuitInfo.SuitTypeLockedToPlayer = true;
				nextSuitInfo.HigherLevelExists = false;
				nextSuitInfo.PlayerCurrentSuitLevel = SuitContants.SuitLevelInvalid;
				returnVal = true;
			}
		}

		return returnVal;
	}

	/// <summary>
	/// Unlike GetSuitTypeSavedDataForSignedInPlayer, this does not test playerProfile for null, so
	/// callers must pass a profile.
	/// </summary>
	private static bool IsSuitTypeUnlockedForPlayer(ESuitType suitType, ProfileManager playerProfile)
	{
		bool returnVal = false;
		
		PlayerInventorySavedData inv = null;
		if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
		{
			SuitTypeSavedData suitData = null;
			// The lookup's bool is not used; only a null suitData means the type has no saved
			// record.
			inv.GetSuitDataForSuitType( suitType, out suitData ); 

			if( suitData != null )
			{
				if( suitData.LastSuitLevelUnlocked > SuitContants.SuitLevelInvalid )
				{
					returnVal = true;
				}
				else
				{
					//suit type is available, but it's (probably) at an invalid level for use
				}
			}
			else
			{
				//suit type is NOT unlocked for use
			}
		}
		else
		{
			Debug.LogWarning("Unable to get inventory for signed in player");
		}

		return returnVal;
	}

	/// <summary>
	/// Returns the saved level clamped to the table's highest level for the type, or
	/// SuitLevelInvalid when no record can be read. A saved Juggernaut level of 12 reads back as
	/// 10, with a warning.
	/// </summary>
	public static uint GetSuitTypeCurrentLevelForPlayer(ESuitType suitType, ProfileManager playerProfile)
	{
		uint retVal = SuitContants.SuitLevelInvalid;

		//validates access from the signed in player and gets their inventory
		SuitTypeSavedData suitData;
		if( GetSuitTypeSavedDataForSignedInPlayer(suitType, playerProfile, out suitData) )
		{
			uint highestAvailableSuitLevel = SuitStaticDataTable.Data.GetHighestLevelForSuitType(suitType);
			if( suitData.LastSuitLevelUnlocked <= highestAvailableSuitLevel )
			{
				retVal = suitData.LastSuitLevelUnlocked;
			}
			else
			{
				Debug.LogWarning("detected suit level out of range:" + suitData.LastSuitLevelUnlocked + " max:" + highestAvailableSuitLevel );
				retVal = highestAvailableSuitLevel;
			}
		}

		// The default suit reads as level 1 when nothing valid is saved, matching
		// GetNextSuitLevelPlayerInfo.
		if( suitType == ESuitType.ST_Default && retVal == SuitContants.SuitLevelInvalid )
		{
			retVal = 1;
		}

		return retVal;
	}
	
	/// <summary>
	/// True when the saved level is at or above checkSuitLevel. A missing record or an unreadable
	/// inventory gives false.
	/// </summary>
	public static bool IsSuitTypeAndLevelAvailableForUse(ESuitType suitType, uint checkSuitLevel, ProfileManager playerProfile)
	{
		bool returnVal = false;
		
		// The warning does not stop the check; the comparison below still runs with the invalid
		// level.
		if( checkSuitLevel == SuitContants.SuitLevelInvalid )
		{
			Debug.LogWarning("checking for suit level unlock with invalid suit level");
		}

		PlayerInventorySavedData inv = null;
		if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
		{
			SuitTypeSavedData suitData = null;
			inv.GetSuitDataForSuitType( suitType, out suitData ); 

			if( suitData != null )
			{
				if( suitData.LastSuitLevelUnlocked >= checkSuitLevel )
				{
					returnVal = true;
				}
				else
				{
					//suit type is available, but it's (probably) at an invalid level for use
				}
			}
			else
			{
				//suit type is NOT unlocked for use
			}
		}
		else
		{
			Debug.LogWarning("Unable to get inventory for signed in player");
		}

		return returnVal;
	}


	//Helper and/or convience methods
	public static bool GetSuitTypeSavedDataForSignedInPlayer(ESuitType suitType, ProfileManager playerProfile, out SuitTypeSavedData suitData)
	{
		bool returnVal = false;
		suitData = null;
		
		if( playerProfile != null )
		{
			PlayerInventorySavedData inv = null;
			if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
			{
				returnVal = inv.GetSuitDataForSuitType(suitType, out suitData);
			}
			else
			{
				Debug.LogWarning("Unable to get inventory for signed in player");
			}
		}
		
		return returnVal;
	}
	
	//Unlock methods

	public static ESuitUnlockResult UnlockSuitTypeForPlayerUse(ESuitType suitType, ProfileManager playerProfile)
	{
		ESuitUnlockResult result = ESuitUnlockResult.Failure;

		PlayerInventorySavedData inv = null;
		if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
		{
			SuitTypeSavedData suitInInv = null;
			inv.GetSuitDataForSuitType( suitType, out suitInInv );

			if( suitInInv != null )
			{
				// A record that exists but is still locked is raised to level 1 in place. Its XP
				// fields are left as they are.
				if( suitInInv.LastSuitLevelUnlocked <= SuitContants.SuitLevelInvalid )
				{
					suitInInv.LastSuitLevelUnlocked = 1;
					result = ESuitUnlockResult.NewSuitUnlocked; //since it was unlocked for use
				}
				else
				{
					result = ESuitUnlockResult.SuitAlreadyUnlocked;
				}
			}
			else
			{
				// No record yet, so the inventory creates one for this type.
				suitInInv = inv.CreateAndUnlockSuitType( suitType );
				result = ESuitUnlockResult.NewSuitUnlocked;
			}
		}
		else
		{
			Debug.LogWarning("Unable to get inventory for signed in player");
			result = ESuitUnlockResult.Failure;
		}
		
		return result;
	} // end UnlockSuitTypeForPlayerUse
	
	/// <summary>
	/// newSuitLevel stays SuitLevelInvalid unless at least one level is gained. A suit with no
	/// saved record gets SuitTypeNotUnlockedForPlayer.
	/// </summary>
	public static ESuitLevelIncreaseResult DEBUG_GivePlayerNextHigherSuitTypeLevel( ESuitType suitType, ProfileManager playerProfile, out uint newSuitLevel, bool ignoreXpCheckAndForce1LevelUp,
	                                                                               List<RewardAndUnlockTranscript> rewardTranscript)
	{
		ESuitLevelIncreaseResult result = ESuitLevelIncreaseResult.Failure;
		newSuitLevel = SuitContants.SuitLevelInvalid;

		PlayerInventorySavedData inv = null;
		if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
		{
			SuitTypeSavedData suitInInv = null;
			inv.GetSuitDataForSuitType( suitType, out suitInInv ); 

			if( suitInInv != null )
			{
				result = DEBUG_HandleSuitTypeLevelIncrease( suitType, suitInInv, ref newSuitLevel, ignoreXpCheckAndForce1LevelUp, rewardTranscript );
			}
			else
			{
				//suit type not unlocked yet, can't level up
				result = ESuitLevelIncreaseResult.SuitTypeNotUnlockedForPlayer;
			}
		}
		else
		{
			Debug.LogWarning("Unable to get inventory for signed in player");
			result = ESuitLevelIncreaseResult.Failure;
		}
		
		return result;
	}
	
	/// <summary>
	/// Raises the level one step at a time while the current tier's XP covers its cost, or exactly
	/// once when ignoreXpCheckAndForce1LevelUp is set. A Juggernaut at level 1 with 700 XP goes to
	/// level 2 with 200 carried over. It then stops because 200 is below 1000.
	/// </summary>
	public static ESuitLevelIncreaseResult DEBUG_HandleSuitTypeLevelIncrease( ESuitType suitType, SuitTypeSavedData suitToLevelUp, ref uint newSuitLevel, 
	                                                                         bool ignoreXpCheckAndForce1LevelUp, List<RewardAndUnlockTranscript> rewardTranscript)
	{
		ESuitLevelIncreaseResult result = ESuitLevelIncreaseResult.Failure;
		bool isAllowedAnotherSuitLevelUp = false;

		if( suitType != ESuitType.ST_Default )
		{
			uint previousSuitLevel = suitToLevelUp.LastSuitLevelUnlocked;
			uint maxAvailableForSuit = SuitStaticDataTable.Data.GetHighestLevelForSuitType(suitType);

			while(true)
			{
				if( suitToLevelUp.LastSuitLevelUnlocked < maxAvailableForSuit )
				{
					uint currentSuitLevel = suitToLevelUp.LastSuitLevelUnlocked;
					uint nextSuitLevel = currentSuitLevel + 1;
					
					SuitStaticData currSSD;
					SuitStaticData nextSSD;
						
					// Both the current and the next row must exist. A missing row ends the loop
					// with Failure unless an earlier pass already raised the level.
					if( SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel(suitType, currentSuitLevel, out currSSD ) &&
						SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel(suitType, nextSuitLevel, out nextSSD ) )
					{
						if( suitToLevelUp.SuitTypeExpGainedCurrentLevel >= currSSD.SuitTypeExpToUnlockNextLevel || ignoreXpCheckAndForce1LevelUp ) //allow level override for easy debug level ups
						{
							suitToLevelUp.LastSuitLevelUnlocked = nextSSD.SuitLevel;

							if( nextSSD.AllowSuitTypeXpGain )
							{
								// A forced level-up without enough XP carries nothing over. Level
								// 3 holding 200 of 1500, forced up, leaves level 4 with 0 XP.
								uint remainingXp = 0;
								//sanity checking just to be safe
								if( suitToLevelUp.SuitTypeExpGainedCurrentLevel >= currSSD.SuitTypeExpToUnlockNextLevel )
								{
									remainingXp = suitToLevelUp.SuitTypeExpGainedCurrentLevel - currSSD.SuitTypeExpToUnlockNextLevel;

								}
								Debug.Log("current xp:" + suitToLevelUp.SuitTypeExpGainedCurrentLevel + " xp to unlock " + currSSD.SuitTypeExpToUnlockNextLevel ); 
								suitToLevelUp.SuitTypeExpGainedCurrentLevel = System.Math.Max(remainingXp, 0);
								Debug.Log("carried over " + suitToLevelUp.SuitTypeExpGainedCurrentLevel + " experience for suit:" + suitType + " cuurent:" + suitToLevelUp.LastSuitLevelUnlocked + " to next:" + nextSuitLevel );
							}
							else
							{
								// Rows with XP gain off, such as level 10, start at 0 so leftover
								// XP does not sit on a tier that never spends it.
								suitToLevelUp.SuitTypeExpGainedCurrentLevel = 0; //no overpower carryover
								Debug.Log("suit:" + suitType + " new level:" + nextSuitLevel + " didn't allow experience carryover" );
							}

							isAllowedAnotherSuitLevelUp = true;
							newSuitLevel = nextSSD.SuitLevel;
							result = ESuitLevelIncreaseResult.SuitTypeLevelIncreasedForPlayer;

							// A forced level-up stops after one step, even if the carried XP would
							// cover the next tier.
							if( ignoreXpCheckAndForce1LevelUp )
							{
								break;
							}
						} // end if level-up criteria met
						else
						{
							result = ESuitLevelIncreaseResult.SuitTypeNotEnoughXpForNextLevel;
							break; // can't keep looping suit level up unless it was justified and there is a next level to reach
						}
					}
					else
					{
							Debug.Log("Failure getting current or next SSD for suit:" + suitType + " cuurent:" + suitToLevelUp.LastSuitLevelUnlocked + " to next:" + nextSuitLevel );
							result = ESuitLevelIncreaseResult.Failure;
							break;
					}
				}
				else
				{
					result = ESuitLevelIncreaseResult.SuitLevelAtMaxForPlayer;
					break; // can't keep looping this
				}
			} // end while checking for unlock levels

			if( isAllowedAnotherSuitLevelUp )
			{
				Debug.Log("Debug bumped suit level for:" + suitType.ToString() + " from:" + previousSuitLevel + " to:" + newSuitLevel );
			}
		} // end if is not a default suit
		else
		{
			result = ESuitLevelIncreaseResult.SuitTypeCannotIncreaseLevel;
		}
		
		// The loop always ends on NotEnoughXp, AtMax or Failure, so a successful step earlier in
		// the call has to win as the final result.
		if( isAllowedAnotherSuitLevelUp && result != ESuitLevelIncreaseResult.SuitTypeLevelIncreasedForPlayer )
		{
			result = ESuitLevelIncreaseResult.SuitTypeLevelIncreasedForPlayer; //this overrides since it's the final state result
		}

		return result;
	} // end DEBUG_HandleSuitTypeLevelIncrease

	/// <summary>
	/// Spends xpToGive on the signed-in player's suit of this type and appends one transcript entry
	/// listing each tier it touched.
	/// </summary>
	public static void ApplySuitTypeXpAndLevelUps(ESuitType suitType, int xpToGive, ProfileManager playerProfile,
	                                              List<RewardAndUnlockTranscript> rewardTranscript, out SuitTypeXpAllocationSummary suitXpSummary)
	{
		//define our resuled from the internal tracker
		suitXpSummary = new SuitTypeXpAllocationSummary(suitType, xpToGive);

		// The summary is assigned above, so the out value is set even when this lookup fails. In
		// that case it keeps only its constructor values and no transcript entry is added.
		PlayerInventorySavedData inv = null;
		if( playerProfile.GetPlayerInventoryDataForSignedInPlayer(out inv) )
		{
			SuitTypeSavedData suitInInv;
			inv.GetSuitDataForSuitType( suitType, out suitInInv ); //this can be null and the next function handles this by awarding default suit

			// When suitInInv is null the callee only logs a warning: no XP is given and no
			// transcript entry is added.
			InternalApplySuitTypeXpAndLevelUps(suitType, suitInInv, xpToGive, rewardTranscript, ref suitXpSummary ); //this will simulate award default experience if this suit is the default type
		}
		else
		{
			Debug.LogError("Failed to get inventory for signed in player");
		}
	}

	//so yeah, there's TONS of this going on
	//why? well its because if the suit type xp for the current tier exceeds the max, it automatically unlocks the next level
	//and that still needs to get carried over, and that could take us up TWO or more levels. THEN we need to ensure that if
	//we apply the remainder to the next tier, that the remainder doesn't top out the tier and thus assert out if we applied
	//more xp . . . . . . mathematically clever :/
	public static void InternalApplySuitTypeXpAndLevelUps( ESuitType suitType, SuitTypeSavedData suitToLevelUp, int xpToGive, 
	                                                       List<RewardAndUnlockTranscript> rewardTranscript, ref SuitTypeXpAllocationSummary suitXpSummary )
	{
		// Each pass fills the current tier up to its cost, levels up when the tier is exactly
		// filled, and repeats with the rest. Take a Juggernaut at level 1 holding 100 XP and given
		// 1500. 400 finishes level 1, 1000 finishes level 2, and the last 100 stays on level 3,
		// giving three allocations and 1500 applied.
		if( suitToLevelUp != null )
		{
			uint initialSuitLevel = suitToLevelUp.LastSuitLevelUnlocked;
			uint endingSuitLevel = initialSuitLevel;
			
			bool isLeveledUp = false;
			uint totalXpApplied = 0;
			// xpToGive is expected to be zero or more; the cast does not check the sign.
			uint remainingXptoApply = (uint)xpToGive;
			// A do-while, so an xpToGive of 0 still records one zero allocation for the current
			// tier.
			do
			{
				uint currentSuitTypeLevel = suitToLevelUp.LastSuitLevelUnlocked;
				uint initialSuitTypeXp = suitToLevelUp.SuitTypeExpGainedCurrentLevel;

				SuitStaticData suitToLevelUpData;
				if( !SuitStaticDataTable.Data.GetStaticDataForSuitTypeAndLevel(suitType, currentSuitTypeLevel, out suitToLevelUpData ) )
				{
					Debug.LogError("Oh shit couldn't get currentSSD level");
					break;
				}

				// A tier with XP gain off, such as the default suit or level 10, absorbs nothing.
				// The rest is dropped and left out of TotalXpAppliedToSuit.
				if( suitToLevelUpData.AllowSuitTypeXpGain )
				{
					// A tier already at or past its cost ends the loop without levelling and
					// without recording an allocation.
					if( suitToLevelUp.SuitTypeExpGainedCurrentLevel < suitToLevelUpData.SuitTypeExpToUnlockNextLevel )
					{
						uint remainingTierXpNeeded = suitToLevelUpData.SuitTypeExpToUnlockNextLevel - suitToLevelUp.SuitTypeExpGainedCurrentLevel;//get xp the player needs to unlock next level
						uint xpToApply = System.Math.Min(remainingXptoApply, remainingTierXpNeeded);//how much of the remaining xp we have to give to the suit
						uint finalAppliedXp = initialSuitTypeXp + xpToApply; //add the xp to the suit
						suitToLevelUp.IncreaseExperience(xpToApply);//give suit the xp
						totalXpApplied += xpToApply;
						remainingXptoApply -= xpToApply;//we are done applying this much, so move on the the next tier if there's remainder
						
						//if there's left over we need to level up the suit too, and repeat this check until we use up all the xp we are to give
						bool suitLeveledUp = false;
						// xpToApply equals the remaining need only when the gift covered the whole
						// tier, so this is the level-up test.
						if( xpToApply == remainingTierXpNeeded )
						{
							suitToLevelUp.LastSuitLevelUnlocked++;
							// Current-level XP has just reached the cost exactly, so resetting it
							// to 0 loses nothing. SuitTypeExpGainedTotal keeps the full sum.
							suitToLevelUp.SuitTypeExpGainedCurrentLevel = 0;
							endingSuitLevel = suitToLevelUp.LastSuitLevelUnlocked;
							isLeveledUp = true;
							suitLeveledUp = true;
						}

						// Recorded under the level this pass started at, even when it has just
						// levelled up.
						SuitTypePerLevelXpAllocation xpAllocation = new SuitTypePerLevelXpAllocation( currentSuitTypeLevel,(int)initialSuitTypeXp,(int)finalAppliedXp, (int)xpToApply, (int)suitToLevelUpData.SuitTypeExpToUnlockNextLevel, suitLeveledUp );
						suitXpSummary.PerLevelAllocation.Add( xpAllocation );
					} // if suit isn't topped out for current tier
					else
					{
						Debug.LogError("handle suit having more experience than necessary for next level before applying new experience");
						break;
					}
				} // if we allow suit type xp gain
				else
				{
					//must have this to allow quick-exit if default suit
					remainingXptoApply = 0;

					//Report suit as not able to level up
					uint finalAppliedXp = initialSuitTypeXp;
					SuitTypePerLevelXpAllocation xpAllocation = new SuitTypePerLevelXpAllocation( currentSuitTypeLevel, (int)initialSuitTypeXp,(int)finalAppliedXp,0, (int)suitToLevelUpData.SuitTypeExpToUnlockNextLevel, false );
					suitXpSummary.PerLevelAllocation.Add( xpAllocation );
				} // if suit cannot gain experience
			} while( remainingXptoApply != 0 ); // end "apply xp to level up" loop
			
			suitXpSummary.TotalXpAppliedToSuit = (int)totalXpApplied;
			suitXpSummary.InitialSuitLevel = initialSuitLevel;
			suitXpSummary.EndingSuitLevel = endingSuitLevel;
			suitXpSummary.SuitTypeLeveledUp = isLeveledUp;
			
			// rewardTranscript must be non-null whenever a saved record is passed.
			RewardAndUnlockTranscript transcript = RewardAndUnlockTranscript.NEW_SYSTEM_SuitTypeXpApplication(suitType, suitXpSummary );
			rewardTranscript.Add( transcript );
		} // error message if invalid suit type to try to level up (null)
		else
		{
			Debug.LogWarning("no valid SuitTypeSavedData given");
		}
	} // end InternalApplySuitTypeXpAndLevelUps
} // end HACK_SuitUnlockHelper class
