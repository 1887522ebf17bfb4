/*
 * Runs long jobs in slices: each call of a ProcessCarryOut method does at most a bounded batch of
 * work and returns, keeping its place in shared counters (processPhase, processSubphase,
 * processStep, processSubstep, processCount, processMaxSteps). One job loads Cardbox Plus boxes
 * from text files. The other pools word bank entries into either a new Cardbox Plus or a list of
 * word banks. Both end through PingProcessFinished, which acts on processRunning and then clears
 * the shared state with InitProcesses. The rest backs up and restores save files by copying them
 * line by line between the persistent data folder and an external folder, and writes the main
 * settings file in versioned blocks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class Saver : MonoBehaviour {

	//===================================================================================//
	// FILE PROCESSING ==================================================================//
	//===================================================================================//
	public void ProcessCarryOutLoadCardboxPlus(string path) {
		// Once processStep has passed every name in processStringList, loading ends. A reload
		// (target index set) only needs its box marked loaded, since that box is already in
		// cardboxesPlus. A new load still has to append its last box here, because each box is
		// otherwise appended only when the next one starts.
		if (processStep >= processStringList.Count) {
			if (processTargetIndex >= 0) {
				processCboxPlus.loaded = true;
			} else if (processStep != 0) {
				// processCboxPlus is null when the last file was missing or had an empty name, so
				// nothing is appended.
				if (processCboxPlus != null) {
					processCboxPlus.loaded = true;
					cardboxesPlus.Add(processCboxPlus);
				}
			}
			PingProcessFinished();
		} else {
			//--------------------------------------------------------
			// Non-batchable file opens
			if (processSubphase == 0) {
				// Create a new Cbox
				if (processTargetIndex >= 0) {
					// In a reload the existing list entry is filled in place instead of building a
					// new box.
					processCboxPlus = cardboxesPlus[processTargetIndex];
				} else {
					// The box finished on the previous step is committed before a fresh one
					// replaces it; at step 0 there is no previous box.
					if (processStep != 0) {
						if (processCboxPlus != null) {
							processCboxPlus.loaded = true;
							cardboxesPlus.Add(processCboxPlus);
						}
					}
					processCboxPlus = new CardboxPlus(mmLink, this);
				}

				// The progress count is 1-based, so step 0 of 3 shows "1/3".
				PingMM("Loading...\nCardbox Plus\n" + (processStep+1) + "/" + processStringList.Count);
				
				// Open Saved File
				string filepath = path + CARDBOX_PLUS_FILE + processStringList[processStep] + ".txt";
				// If only the file with the old prefix exists, it is renamed to the current prefix
				// before reading, so the box is found under the new name from then on.
				string filepathOld = path + CARDBOX_PLUS_FILE_OLD + processStringList[processStep] + ".txt";
				// Both candidate paths must resolve inside path; a list entry that would lead
				// outside it is treated like a missing file.
				bool inFolder = IsInsideFolder(path, filepath) && IsInsideFolder(path, filepathOld);
				if (inFolder && !File.Exists(filepath) && File.Exists(filepathOld)) {
					File.Move(filepathOld, filepath);
				}
				// Expected layout: name, timestamp, question count, that many question lines, then
				// a difference timestamp, a tier count with its tier hour lines, and an update
				// code. The reader stays open across calls until subphase 2 closes it.
				if (inFolder && File.Exists(filepath)) {
					processStreamReader = File.OpenText(filepath);

					// Name
					processCboxPlus.name = processStreamReader.ReadLine();
					// A missing or empty name makes the box unusable, so its file is deleted and
					// the step skipped; in a reload the list entry is removed too and the job ends
					// at once.
					if (processCboxPlus.name == null || processCboxPlus.name.Length <= 0) {
						processCboxPlus = null;
						processSubphase = 0;
						processSubstep = 0;
						processStep++;
						processStreamReader.Close();
						File.Delete(filepath);
						if (processTargetIndex >= 0) {
							cardboxesPlus.RemoveAt(processTargetIndex);
							PingProcessFinished();
						}
					} else {
						// Timestamp
						processCboxPlus.timestamp = new CardboxTimestamp(processStreamReader.ReadLine());
						processCboxPlus.timestampStr = processCboxPlus.timestamp.ToFancyString();

						// Count
						processCount = int.Parse(processStreamReader.ReadLine());
						processSubphase++;
						processSubstep = 0;
					}
				
				// File not found
				} else {
					// In a reload the box is kept because it is still in the list; a new load
					// clears it so the later commit skips it.
					if (processTargetIndex < 0) { processCboxPlus = null; }
					processSubphase = 0;
					processSubstep = 0;
					processStep++;
				}

			//--------------------------------------------------------
			// Batchable question loading
			} else if (processSubphase == 1) {
				// Reads up to processMaxSteps question lines per call. With processCount 2500 and
				// processMaxSteps 1000, calls read 1000, 1000, then 500, and the third call
				// reaches index 2500 at i 500 and moves on to subphase 2.
				PingMM("Loading...\nCardbox Plus\n" + (processStep+1) +"/" + processStringList.Count + "\n Qns : " + processSubstep +"/"+processCount);
				for (int i = 0; i < processMaxSteps; i++) {
					if (i + processSubstep < processCount) {
						processCboxPlus.questions.Add(new CardboxQuestion(mmLink, processStreamReader.ReadLine()));
					} else {
						processSubphase++;
						processSubstep = 0;
						break;
					}
				}
				// The offset only advances while still in subphase 1, because finishing resets it
				// to 0.
				if (processSubphase == 1) {
					processSubstep += processMaxSteps;
				}

			//--------------------------------------------------------
			// Non-batchable timestamp and tier hours loading
			} else if (processSubphase == 2) {
				// Timestamp
				string tempLine = processStreamReader.ReadLine();
				// The current time is taken once, so the elapsed hours and the new stamp below
				// refer to the same moment.
				DateTime tempNow = DateTime.Now;
				int hoursPassed = 0;
				if (tempLine != null) {
					// A line of 9 or fewer characters counts as no stamp, which leaves hoursPassed
					// at 0.
					if (tempLine.Length > 9) {
						processCboxPlus.diffTimeStamp = new CardboxTimestamp(tempLine);
						DateTime tempDate = new DateTime(processCboxPlus.diffTimeStamp.year, processCboxPlus.diffTimeStamp.month, processCboxPlus.diffTimeStamp.day, processCboxPlus.diffTimeStamp.hour, processCboxPlus.diffTimeStamp.minute, 0);
						if (tempDate.CompareTo(tempNow) < 0) {
							// Whole minutes are floored, divided by 60 and floored again: 150.7
							// minutes gives 150, then 2.5, then 2 hours. A stamp in the future
							// leaves 0.
							hoursPassed = Mathf.FloorToInt(Mathf.FloorToInt((float)tempNow.Subtract(tempDate).TotalMinutes) / 60f);
						}
					}
				}

				// TierLoad
				tempLine = processStreamReader.ReadLine();
				if (tempLine != null) {
					// Non-digits are stripped before parsing the tier count, and a line with no
					// digits skips the tier lines. The count must fit within tierHours, since each
					// tier line is stored by index.
					tempLine = MethodLib.Strip(tempLine, "0123456789");
					if (tempLine.Length > 0) {
						int numTiers = int.Parse(tempLine);
						for (int tier = 0; tier < numTiers; tier++) {
							processCboxPlus.tierHours[tier] = int.Parse(processStreamReader.ReadLine());
						}
					}
				}

				// Reset Code
				tempLine = processStreamReader.ReadLine();
				// An update code that fails to parse is ignored, keeping the current value.
				if (tempLine != null && tempLine.Length > 0) {
					try {
						processCboxPlus.updateCode = int.Parse(tempLine);
					} catch {}
				}

				// Stop reading lines
				processStreamReader.Close();

				// The stamp is reset to now, so elapsed time is measured from this load on and the
				// hours just applied are not applied again.
				processCboxPlus.diffTimeStamp = new CardboxTimestamp(tempNow.Minute, tempNow.Hour, tempNow.Day, tempNow.Month, tempNow.Year);

				// The countdown pass only runs when at least one full hour has passed; otherwise
				// the next file starts.
				if (hoursPassed > 0) {
					processSubphase++;
					processSubstep = 0;
					processTimeDiff = hoursPassed;
					processCount = processCboxPlus.questions.Count;
				} else {
					processSubphase = 0;
					processSubstep = 0;
					processStep++;
				}
			
			//--------------------------------------------------------
			// Batchable timestamp decrementation
			} else if (processSubphase == 3) {
				// Three times the usual batch is done per call, since each question needs only a
				// few arithmetic steps.
				for (int i = 0; i < processMaxSteps*3; i++) {
					int iPlus = (i+processSubstep);
					if (iPlus < processCount) {
						// Questions already at 0 hours are due and left alone. For the rest, the
						// elapsed hours are subtracted. While the result is not positive, the
						// question drops one tier and gains that tier's hours. Example: hoursLeft
						// 5, tier 3, elapsed 30, tierHours[2] 12, tierHours[1] 24: 5−30 = −25,
						// tier 2 gives −13, tier 1 gives 11, so it ends at tier 1 with 11 hours.
						if (processCboxPlus.questions[iPlus].hoursLeft > 0) {
							processCboxPlus.questions[iPlus].hoursLeft -= processTimeDiff;
							if (processCboxPlus.questions[iPlus].hoursLeft <= 0) {
								while (processCboxPlus.questions[iPlus].hoursLeft <= 0) {
									if (processCboxPlus.questions[iPlus].tier > 0) {
										processCboxPlus.questions[iPlus].tier--;
										processCboxPlus.questions[iPlus].hoursLeft += processCboxPlus.tierHours[processCboxPlus.questions[iPlus].tier];
									} else {
										// At tier 0 there is nothing lower to drop to, so the
										// question is left due with 0 hours.
										processCboxPlus.questions[iPlus].tier = 0;
										processCboxPlus.questions[iPlus].hoursLeft = 0;
										break;
									}
								}
							}
						}
					} else {
						// After the last question the next file starts at subphase 0.
						processStep++;
						processSubstep = 0;
						processSubphase = 0;
						break;
					}
				}
				if (processSubphase == 3) {
					processSubstep += processMaxSteps*3;
				}
			}
		}
	}


	// NEW QUIZ/CBOX =====================================================================//
	public void ProcessStartPreparePoolsCboxPlusCrea() {
		// Pooling jobs move 1000 items per call.
		processMaxSteps = 1000;

		// Find the main menu if it has not been found yet
		if (mmLink == null) {	mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>(); }

		// Use the ProcessStart method to start a special animation
		mmLink.ProcessStart(PROCESS_PREPAREPOOLSCBOXPLUSCREA, "Loading...");
		
		// Initialise Processing Variables
		InitProcesses();
		// Both pooling starts share the same pooling phases; processRunning decides at phase 4
		// whether the output is a Cardbox Plus or a list of word banks. The pooled lists are
		// replaced so that no entries from an earlier run carry over.
		processRunning = PROCESS_PREPAREPOOLSCBOXPLUSCREA;
		pooledAlphas 		= new List<string>();
		pooledBacks 		= new List<string>();
		pooledFronts 		= new List<string>();
		pooledWords 		= new List<string>();
		pooledUniques 		= new List<string>();
		pooledCounts 		= new List<int>();
		pooledInnerFronts 	= new List<string>();
		pooledInnerBacks 	= new List<string>();
	}
	/// <summary>
	/// Same setup as the creation start, except that the process code leads phase 4 to build word
	/// banks.
	/// </summary>
	public void ProcessStartPreparePoolsCboxPlusBank() {
		processMaxSteps = 1000;

		// Find the main menu if it has not been found yet
		if (mmLink == null) { mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>(); }

		// Use the ProcessStart method to start a special animation
		mmLink.ProcessStart(PROCESS_PREPAREPOOLSCBOXPLUSBANK, "Loading...");
		
		// Initialise Processing Variables
		InitProcesses();
		processRunning = PROCESS_PREPAREPOOLSCBOXPLUSBANK;
		pooledAlphas 			= new List<string>();
		pooledBacks 			= new List<string>();
		pooledFronts 			= new List<string>();
		pooledWords 			= new List<string>();
		pooledUniques 			= new List<string>();
		pooledCounts 			= new List<int>();
		pooledInnerFronts 		= new List<string>();
		pooledInnerBacks 		= new List<string>();
	}
	/// <summary>
	/// Phases 0–1 take the filter bank, phase 2 a range of banks, phase 3 a single bank, and phase
	/// 4 builds the output. Phase 4 relies on the pooled lists staying aligned: pooledUniques[k]
	/// owns the next pooledCounts[k] entries of the word and hook lists, in order.
	/// </summary>
	public void ProcessCarryOutPreparePoolsCboxPlus() {
		if (processPhase < 2) { // The pooling phases
			
			//---------------------------------
			// Filter methods
			if (filterLoad) {
				if (processPhase == 0) {
					
					// A pending custom name is registered once and then cleared.
					if (customNameTemp != "") {
						AddCustomName(customNameTemp);
						customNameTemp = "";
					}

					// Create the word bank
					processBank = new WordBank();

					// processBank is left empty on this path, so phase 3 later pools nothing from
					// it and passes straight to phase 4.
					processPhase = 1;
					processSubphase = 0;
					processSubstep = 0;

				} else if (processPhase == 1) {
					if (processSubphase == 0) { // Uniques
						// Get Count
						if (processSubstep == 0) {
							// The count is taken only on the first call of the subphase; later
							// calls continue from processSubstep.
							processCount = filterWordBank.uniques.Count;
						}

						// Loop Algorithm
						PingMM("Compiling\nWord Lists...\n" + processSubstep + "/" + processCount);
						for (int i = 0; i < processMaxSteps; i++) {
							int iPlus = i + processSubstep;
							if (iPlus < processCount) {
								pooledUniques.Add(filterWordBank.uniques[iPlus]);
								pooledCounts.Add(filterWordBank.uniqueCounts[iPlus]);
							} else {
								processSubphase++;
								processSubstep = 0;
								break;
							}
						}
						if (processSubphase == 0) {
							processSubstep += processMaxSteps;
						}
						
					} else if (processSubphase == 1) { // Anagrams
						// Get Count
						if (processSubstep == 0) {
							processCount = filterWordBank.anagrams.Count;
						}

						// Loop Algorithm
						for (int i = 0; i < processMaxSteps; i++) {
							int iPlus = i + processSubstep;
							if (iPlus < processCount) {
								// The alphagram, hooks and word for one anagram index are added
								// together, which keeps all six lists at the same length.
								pooledAlphas.Add(filterWordBank.alphagrams[iPlus]);
								pooledBacks.Add(filterWordBank.backHooks[iPlus]);
								pooledFronts.Add(filterWordBank.frontHooks[iPlus]);
								pooledInnerBacks.Add(filterWordBank.innerBacks[iPlus]);
								pooledInnerFronts.Add(filterWordBank.innerFronts[iPlus]);
								pooledWords.Add(filterWordBank.anagrams[iPlus]);
							} else {
								processSubphase = 0;
								processPhase = 3;
								processStep = 0;
								processSubstep = 0;
								break;
							}
						}
						if (processSubphase == 1) {
							processSubstep += processMaxSteps;
						}
						
					}
				}
				
			// Normal wordList methods
			} else {
				// The even lists pool a range of prebuilt banks in phase 2; every other code
				// compiles a single bank and goes to phase 3.
				switch (wordListCode) {
					case SEVENS_EVEN:
					case EIGHTS_EVEN:
					case NINES_EVEN:
					case SIXES_EVEN:
					case FIVES_EVEN:
					case FOURS_EVEN:
						// min and max are indexes into wordBanks, and the range includes both
						// ends.
						int min, max;
						if (wordListCode == SEVENS_EVEN) {
							min = SEVENS_1000;
							max = SEVENS_34171;
						} else if (wordListCode == NINES_EVEN) {
							min = NINES_1000;
							max = NINES_42294;
						} else if (wordListCode == SIXES_EVEN) {
							min = SIXES_1000;
							max = SIXES_22938;
						} else if (wordListCode == FIVES_EVEN) {
							min = FIVES_1000;
							max = FIVES_12917;
						} else if (wordListCode == FOURS_EVEN) {
							min = FOURS_1000;
							max = FOURS_5625;
						} else {
							min = EIGHTS_1000;
							max = EIGHTS_41883;
						}
						processMinIndex = min;
						processMaxIndex = max;
						processStep = 0;
						processSubphase = 0;
						processSubstep = 0;
						processPhase = 2;
						break;
					default:
						// The bank is compiled first so that wordBanks holds it; an active classic
						// cardbox is then initialised from the same bank.
						CompileBank(wordListCode);

						processBank = wordBanks[wordListCode];
						if (activeCardbox > -1) {
							cardboxes[activeCardbox].Init(processBank);
						}
						processPhase = 3;
						processStep = 0;
						processSubphase = 0;
						processSubstep = 0;
						break;
				}
			}
			
		// Loop through the different word banks
		} else if (processPhase == 2) {
			// processStep is the offset from processMinIndex. With min 10 and max 12, steps 0, 1
			// and 2 are pooled, and step 3 ends the phase.
			if (processStep > processMaxIndex - processMinIndex) {
				processPhase = 3;
				processSubphase = 0;
				processStep = 0;
				processSubstep = 0;
			} else {
				// Loop through the current word bank
				if (processSubphase == 0) { // Uniques
					// Get Count
					if (processSubstep == 0) {
						// The bank for this step is at processStep + processMinIndex.
						processCount = wordBanks[processStep+processMinIndex].uniques.Count;
					}

					// Loop Algorithm
					PingMM("Compiling\nWord Lists...\n" + processStep + "/" + (processMaxIndex-processMinIndex) + "\n" + processSubstep + "/" + processCount);
					for (int i = 0; i < processMaxSteps; i++) {
						int iPlus = i + processSubstep;
						if (iPlus < processCount) {
							pooledUniques.Add(wordBanks[processStep+processMinIndex].uniques[iPlus]);
							pooledCounts.Add(wordBanks[processStep+processMinIndex].uniqueCounts[iPlus]);
						} else {
							processSubphase++;
							processSubstep = 0;
							break;
						}
					}
					if (processSubphase == 0) {
						processSubstep += processMaxSteps;
					}
					
				} else if (processSubphase == 1) { // Anagrams
					// Get Count
					if (processSubstep == 0) {
						processCount = wordBanks[processStep+processMinIndex].anagrams.Count;
					}

					// Loop Algorithm
					for (int i = 0; i < processMaxSteps; i++) {
						int iPlus = i + processSubstep;
						if (iPlus < processCount) {
							pooledAlphas.Add(wordBanks[processStep+processMinIndex].alphagrams[iPlus]);
							pooledBacks.Add(wordBanks[processStep+processMinIndex].backHooks[iPlus]);
							pooledFronts.Add(wordBanks[processStep+processMinIndex].frontHooks[iPlus]);
							pooledInnerBacks.Add(wordBanks[processStep+processMinIndex].innerBacks[iPlus]);
							pooledInnerFronts.Add(wordBanks[processStep+processMinIndex].innerFronts[iPlus]);
							pooledWords.Add(wordBanks[processStep+processMinIndex].anagrams[iPlus]);
						} else {
							// After one bank's anagrams, pooling returns to the uniques subphase
							// of the next bank.
							processSubphase = 0;
							processStep++;
							processSubstep = 0;
							break;
						}
					}
					if (processSubphase == 1) {
						processSubstep += processMaxSteps;
					}
					
				}
			}
			
		// Generate Questions and feed into correct processing medium
		} else if (processPhase == 3) { // Single Bank
			// Pools processBank in the same two subphases as phases 1 and 2.
			if (processSubphase == 0) { // Uniques
				// Get Count
				if (processSubstep == 0) {
					processCount = processBank.uniques.Count;
				}

				// Loop Algorithm 
				PingMM("Preparing\nCardbox...\n" + processSubstep + "/" + processCount);
				for (int i = 0; i < processMaxSteps; i++) {
					int iPlus = i + processSubstep;
					if (iPlus < processCount) {
						pooledUniques.Add(processBank.uniques[iPlus]);
						pooledCounts.Add(processBank.uniqueCounts[iPlus]);
					} else {
						processSubphase++;
						processSubstep = 0;
						break;
					}
				}
				if (processSubphase == 0) {
					processSubstep += processMaxSteps;
				}
				
			} else if (processSubphase == 1) { // Anagrams
				// Get Count
				if (processSubstep == 0) {
					processCount = processBank.anagrams.Count;
				}

				// Loop Algorithm
				for (int i = 0; i < processMaxSteps; i++) {
					int iPlus = i + processSubstep;
					if (iPlus < processCount) {
						pooledAlphas.Add(processBank.alphagrams[iPlus]);
						pooledBacks.Add(processBank.backHooks[iPlus]);
						pooledFronts.Add(processBank.frontHooks[iPlus]);
						pooledInnerBacks.Add(processBank.innerBacks[iPlus]);
						pooledInnerFronts.Add(processBank.innerFronts[iPlus]);
						pooledWords.Add(processBank.anagrams[iPlus]);
					} else {
						// processPhase++ moves on to phase 4, building the output.
						processStep = 0;
						processSubphase = 0;
						processPhase++;
						processSubstep = 0;
						break;
					}
				}
				if (processSubphase == 1) {
					processSubstep += processMaxSteps;
				}
				
			}
		} else if (processPhase == 4) {
			// Each pooled unique becomes one question holding its next pooledCounts entries.
			// processSubstep is the running cursor into the word lists and is kept across calls.
			// With counts 2 and 1, question 0 takes words 0 and 1, and question 1 takes word 2.
			if (processRunning == PROCESS_PREPAREPOOLSCBOXPLUSCREA) { // Adding to Cardbox
				if (processStep == 0) {
					// Create Cbox
					processCboxPlus = new CardboxPlus(mmLink, this, "Temp");

					// Set num of iterations
					processCount = pooledUniques.Count;
				}

				// Loop Algorithm
				PingMM("Generating\nQuestions...\n" + processStep + "/" + processCount);
				for (int i = 0; i < processMaxSteps; i++) {
					int iPlus = processStep + i;
					if (iPlus < processCount) {
						// Create Question
						CardboxQuestion quest = new CardboxQuestion(mmLink);
						quest.alphagram = pooledUniques[iPlus];
						for (int j = 0; j < pooledCounts[iPlus]; j++) {
							// A count that runs past the remaining words simply stops adding.
							if (processSubstep < pooledWords.Count) {
								quest.anagrams.Add(pooledWords[processSubstep]);
								quest.backHooks.Add(pooledBacks[processSubstep]);
								quest.frontHooks.Add(pooledFronts[processSubstep]);
								quest.innerBacks.Add(pooledInnerBacks[processSubstep]);
								quest.innerFronts.Add(pooledInnerFronts[processSubstep]);
								quest.correctCounts.Add(0);
								quest.wrongCounts.Add(0);
								processSubstep++;
							}
						}

						processCboxPlus.questions.Add(quest);
					} else {
						// PingProcessFinished names, saves and stores the box, then resets the
						// shared counters.
						PingProcessFinished();
						break;
					}
				}
				if (processRunning >= 0) { // Ping the Main Menu to end the process but continue processing
					processStep += processMaxSteps;
				}
				
			} else { // Adding a Word Bank
				// Each call starts a fresh WordBank of up to processMaxSteps uniques, so the
				// output is a list of chunk banks rather than one bank.
				if (processStep == 0) {
					// Create Bank List
					processBankList = new List<WordBank>();

					// Set num of iterations
					processCount = pooledUniques.Count;
				}

				// Loop Algorithm
				PingMM("Generating\nQuestions...\n" + processStep + "/" + processCount);
				processBank = new WordBank();
				for (int i = 0; i < processMaxSteps; i++) {
					int iPlus = processStep + i;
					if (iPlus < processCount) {
						// Create Alphagram
						processBank.uniques.Add(pooledUniques[iPlus]);
						processBank.uniqueCounts.Add(pooledCounts[iPlus]);
						for (int j = 0; j < pooledCounts[iPlus]; j++) {
							if (processSubstep < pooledWords.Count) {
								// The alphagram is repeated once per anagram, which keeps
								// alphagrams aligned with anagrams inside the bank.
								processBank.alphagrams.Add(pooledUniques[iPlus]);
								processBank.anagrams.Add(pooledWords[processSubstep]);
								processBank.backHooks.Add(pooledBacks[processSubstep]);
								processBank.frontHooks.Add(pooledFronts[processSubstep]);
								processBank.innerBacks.Add(pooledInnerBacks[processSubstep]);
								processBank.innerFronts.Add(pooledInnerFronts[processSubstep]);
								processSubstep++;
							}
						}
					} else {
						processBankList.Add(processBank);
						PingProcessFinished();
						break;
					}
				}
				if (processRunning >= 0) { // Ping the Main Menu to end the process but continue processing
					processStep += processMaxSteps;
					// The chunk built in this call is appended to processBankList.
					processBankList.Add(processBank);
				}
			}
		}
	}

	/// <summary>
	/// Ends the menu animation, acts on the finished job, and then resets every counter through
	/// InitProcesses, so any work that reads the job state has to come before that last call.
	/// </summary>
	public void PingProcessFinished() {
		// Find the main menu if it has not been found yet
		if (mmLink == null) { mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>(); }

		// Use the ProcessEnd method to end the animation and complete the action
		mmLink.ProcessEnd();

		switch (processRunning) {
			case PROCESS_LOADCARDBOXPLUS: // Cbox load
				// Only a reload of a single box refreshes the GUI; the target index is then
				// cleared.
				if (processTargetIndex >= 0) { mmLink.UpdateGUI(); }
				processTargetIndex = -1;
				break;
			case PROCESS_PREPAREPOOLSCBOXPLUSBANK: // Bank compile
				// Ping Main Menu
				mmLink.PingBank(processBankList);
				break;
			case PROCESS_PREPAREPOOLSCBOXPLUSCREA: // Cbox from Saver
				// Refine cbox
				processCboxPlus.name = cardboxPlusSaveName;
				processCboxPlus.loaded = true;
				cardboxPlusSaveName = "";

				// Save
				cardboxesPlus.Add(processCboxPlus);
				SaveCardboxPlus(processCboxPlus);
				SaveCardboxesPlus(false);
				cardboxPlusCreation = false;
				mmLink.ReturnToCardboxPlus();

				break;
			default: break;
		}

		// Reset all Saver Data
		InitProcesses();
	}
	
	//===========================================================================//
	// Backing up =======================================================================//
	//===========================================================================//

	public void BackUpFiles() {
		// The index files are written straight into the backup folder by the Save methods; each
		// listed item file is then copied from persistent data.
		string newPath = "/sdcard/AnagramQuizzer";

		if (!Directory.Exists(newPath)) {
			Directory.CreateDirectory(newPath);
		}

		if (Directory.Exists(newPath)) {
			SaveMainFile(newPath); 				// for MAIN_SAVE_FILE
			SaveQuizzes(newPath); 				// for SAVED_QUIZ_FILE
			SaveCustoms(newPath); 				// for CUSTOM_QUIZ_FILE
			SaveCardbox(newPath); 				// for CARDBOX_QUIZ_FILE
			SaveCardboxesPlus(newPath, false); 	// for CARDBOX_PLUS_FILE
			bool goodTransfer = true;
			// All four index files must exist in the backup folder for the backup to count as
			// good.
			if (!File.Exists(newPath + CUSTOM_QUIZ_FILES))	{ goodTransfer = false; }
			if (!File.Exists(newPath + SAVED_QUIZ_FILES))	{ goodTransfer = false; }
			if (!File.Exists(newPath + CARDBOX_QUIZ_FILES)) { goodTransfer = false; }
			if (!File.Exists(newPath + CARDBOX_PLUS_FILES))	{ goodTransfer = false; }

			for (int i = 0; i < savedQuizzes.Count; i++) {
				TransferFile(Application.persistentDataPath
					, newPath
					, SAVED_QUIZ_FILE + savedQuizzes[i] + ".txt");
				// Once goodTransfer is false it stays false; the copying still continues for the
				// rest.
				if (goodTransfer && !File.Exists(newPath + SAVED_QUIZ_FILE + savedQuizzes[i] + ".txt")) { goodTransfer = false; }
			}
			for (int i = 0; i < customSaveFiles.Count; i++) {
				TransferFile(Application.persistentDataPath
					, newPath
					, CUSTOM_QUIZ_FILE + customSaveFiles[i] + ".txt");
				if (goodTransfer && !File.Exists(newPath + CUSTOM_QUIZ_FILE + customSaveFiles[i] + ".txt")) { goodTransfer = false; }
			}
			for (int i = 0; i < cardboxesPlus.Count; i++) {
				TransferFile(Application.persistentDataPath
					, newPath
					, CARDBOX_PLUS_FILE + cardboxesPlus[i].name + ".txt");
				// Cardbox Plus files are named after each box's name.
				if (goodTransfer && !File.Exists(newPath + CARDBOX_PLUS_FILE + cardboxesPlus[i].name + ".txt")) { goodTransfer = false; }
			}

			// This local variable hides the field of the same name, and the main menu is looked up
			// fresh.
			MainMenu mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>();
			if (goodTransfer) {
				mmLink.DisplayPrompt("Backed up successfully to\n" + newPath);
			} else { mmLink.DisplayPrompt("One or more files were\nnot backed up properly.\nPlease try again."); }
		} else { GameObject.Find("Main Menu").GetComponent<MainMenu>().DisplayPrompt("Unable to create directory : \n" + newPath); }
	}


	//===========================================================================//
	// Restoring ========================================================================//
	//===========================================================================//
	
	public void RestoreFiles() {
		// The main save and the four index files are copied into persistent data, and the main
		// file is reloaded. Each index is then read to learn the item names, and each item file is
		// copied.
		string oldPath = "/sdcard/AnagramQuizzer";

		if (Directory.Exists(oldPath)) {
			bool goodTransfer = true;
			TransferFile(oldPath
				, Application.persistentDataPath
				, MAIN_SAVE_FILE); 				// for MAIN_SAVE_FILE
			// goodTransfer depends only on the four index files existing in the backup folder; the
			// item copies are not checked.
			if (!File.Exists(oldPath + CUSTOM_QUIZ_FILES))	{ goodTransfer = false; }
			if (!File.Exists(oldPath + SAVED_QUIZ_FILES))	{ goodTransfer = false; }
			if (!File.Exists(oldPath + CARDBOX_QUIZ_FILES)) { goodTransfer = false; }
			if (!File.Exists(oldPath + CARDBOX_PLUS_FILES))	{ goodTransfer = false; }
			TransferFile(oldPath, Application.persistentDataPath, SAVED_QUIZ_FILES); 				// for SAVED_QUIZ_FILE
			TransferFile(oldPath, Application.persistentDataPath, CUSTOM_QUIZ_FILES); 				// for CUSTOM_QUIZ_FILE
			TransferFile(oldPath, Application.persistentDataPath, CARDBOX_QUIZ_FILES); 				// for CARDBOX_QUIZ_FILE
			TransferFile(oldPath, Application.persistentDataPath, CARDBOX_PLUS_FILES); 				// for CARDBOX_PLUS_FILE
			LoadMainFile();

			// SAVED_QUIZ_FILE
			List<string> strList = new List<string>();
			string tempPath = Application.persistentDataPath + SAVED_QUIZ_FILES;
			if (File.Exists(tempPath)) {
				StreamReader sr = File.OpenText(tempPath);

				// After the count line, this index holds two lines per entry: the name, then a
				// line that is skipped.
				string temp = sr.ReadLine();

				if (temp != null) {
					if (temp.Length > 0) {
						int count = int.Parse(temp);
						for (int i = 0; i < count; i++) {
							strList.Add(sr.ReadLine());
							temp = sr.ReadLine();
						}
					}
				}

				sr.Close();
				for (int i = 0; i < strList.Count; i++) {
					// An item is copied only when both paths stay inside their folders.
					TransferFileWithin(oldPath, Application.persistentDataPath, SAVED_QUIZ_FILE + strList[i] + ".txt");
				}
			}
			strList.Clear();

			// CUSTOM_QUIZ_FILE
			tempPath = Application.persistentDataPath + CUSTOM_QUIZ_FILES;
			if (File.Exists(tempPath)) {
				StreamReader sr = File.OpenText(tempPath);

				string temp = sr.ReadLine();

				if (temp != null) {
					if (temp.Length > 0) {
						int count = int.Parse(temp);
						for (int i = 0; i < count; i++) {
							// This index holds one name line per entry, with no extra line.
							strList.Add(sr.ReadLine());
						}
					}
				}
				sr.Close();
				for (int i = 0; i < strList.Count; i++) {
					TransferFileWithin(oldPath, Application.persistentDataPath, CUSTOM_QUIZ_FILE + strList[i] + ".txt");
				}
			}
			strList.Clear();

			// CARDBOX_QUIZ_FILE
			tempPath = Application.persistentDataPath + CARDBOX_QUIZ_FILES;
			if (File.Exists(tempPath)) {
				StreamReader sr = File.OpenText(tempPath);

				string temp = sr.ReadLine();

				if (temp != null) {
					if (temp.Length > 0) {
						int count = int.Parse(temp);
						for (int i = 0; i < count; i++) {
							strList.Add(sr.ReadLine());
							// The same two-line entry layout as the saved quiz index.
							temp = sr.ReadLine();
						}
					}
				}

				sr.Close();
				for (int i = 0; i < strList.Count; i++) {
					TransferFileWithin(oldPath, Application.persistentDataPath, CARDBOX_QUIZ_FILE + strList[i] + ".txt");
				}
			}
			strList.Clear();

			// CARDBOX_PLUS_FILE
			tempPath = Application.persistentDataPath + CARDBOX_PLUS_FILES;
			if (File.Exists(tempPath)) {
				StreamReader sr = File.OpenText(tempPath);

				string temp = sr.ReadLine();

				if (temp != null) {
					if (temp.Length > 0) {
						int count = int.Parse(temp);
						for (int i = 0; i < count; i++) {
							// One name line per entry, as in the custom index.
							strList.Add(sr.ReadLine());
						}
					}
				}

				sr.Close();
				for (int i = 0; i < strList.Count; i++) {
					TransferFileWithin(oldPath, Application.persistentDataPath, CARDBOX_PLUS_FILE + strList[i] + ".txt");
				}
			}

			// Everything is reloaded from persistent data once the files are in place.
			LoadCustoms();
			LoadQuizzes();
			LoadCardbox();
			LoadCardboxesPlus(false);

			MainMenu mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>();
			if (goodTransfer) {
				mmLink.DisplayPrompt("Restored successfully from\n" + oldPath);
			} else { mmLink.DisplayPrompt("One or more files were\nnot restored properly.\nPlease try again."); }
		} else { GameObject.Find("Main Menu").GetComponent<MainMenu>().DisplayPrompt("Directory " + oldPath + "\nnot found."); }
	}

	/// <summary>
	/// The filename is appended with no separator, so it must begin with its own.
	/// </summary>
	private void TransferFileWithin(string fromFolder, string toFolder, string filename) {
		string fromPath = fromFolder + filename;
		string toPath = toFolder + filename;
		if (IsInsideFolder(fromFolder, fromPath) && IsInsideFolder(toFolder, toPath)) {
			TransferFile(fromPath, toPath);
		}
	}
	/// <summary>
	/// Both paths are made absolute, and the base gets exactly one trailing separator so that
	/// "/data/app" does not match "/data/apple/x". An empty base means the current folder, and any
	/// exception counts as outside.
	/// </summary>
	private static bool IsInsideFolder(string baseFolder, string filePath) {
		try {
			string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(filePath);
			return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
		} catch (Exception) {
			return false;
		}
	}

	public void TransferFile(string fromPath, string toPath, string filename) {
		// A "/" is inserted only when filename lacks one, so "/a.txt" and "a.txt" both give
		// folder/a.txt. The filename must not be empty, since its first character is read.
		if (filename[0].ToString().Equals("/")) {
			fromPath = fromPath + filename;
		} else { fromPath = fromPath + "/" + filename; }
		if (filename[0].ToString().Equals("/")) {
			toPath = toPath + filename;
		} else { toPath = toPath + "/" + filename; }

		TransferFile(fromPath, toPath);
	}
	/// <summary>
	/// Reads all lines into memory and then writes them with WriteLine, so line endings follow the
	/// platform and a final newline is always added. A missing source does nothing, and an existing
	/// destination is overwritten.
	/// </summary>
	public void TransferFile(string fromPath, string toPath) {
		int i;
		string tempStr;

		List<string> strList = new List<string>();

		if (File.Exists(fromPath)) {
			StreamReader sr = File.OpenText(fromPath);

			tempStr = sr.ReadLine();

			while (tempStr != null) {
				strList.Add(tempStr);
				tempStr = sr.ReadLine();
			}

			sr.Close();

			StreamWriter sw = File.CreateText(toPath);

			for (i = 0; i < strList.Count; i++) {
                sw.WriteLine(strList[i]);
			}

			sw.Close();
		}
	}

	// SAVE THE DATA FILE ----------------------------------------------------------
	public void SaveMainFile() {
		// Writes to the persistent data folder.
		SaveMainFile(Application.persistentDataPath);
	}
	/// <summary>
	/// The first line is saveVersion, followed by blocks 0 through saveVersion in order; a reader
	/// must take the blocks in this same order.
	/// </summary>
	public void SaveMainFile(string path) {
		int i;
        StreamWriter sw = File.CreateText(path + MAIN_SAVE_FILE);
        sw.WriteLine(saveVersion);
		// With saveVersion 2 the file holds the version line and blocks 0, 1 and 2: 1 + 2 + 5 + 3
		// = 11 lines. Versions above 5 add no lines.
		for (i = 0; i <= saveVersion; i++) {
            switch (i) {
                case 0:
                    sw.WriteLine(adsEnabled);
					sw.WriteLine(playtime);
                    break;
                case 1:
                    sw.WriteLine(totalTime);
                    sw.WriteLine(timePerWord);
                    sw.WriteLine(timeIncrement);
                    sw.WriteLine(timePenaltyHint);
                    sw.WriteLine(timePenaltySkip);
                    break;
                case 2:
                    sw.WriteLine(tileSizeSetting);
                    sw.WriteLine(timed);
                    sw.WriteLine(dictionary);
                    break;
                case 3:
                    sw.WriteLine(colorUsage);
                    // Only the r, g and b components of each colour are stored; alpha is not
                    // saved.
                    sw.WriteLine(customBGColor.r);
                    sw.WriteLine(customBGColor.g);
                    sw.WriteLine(customBGColor.b);
                    sw.WriteLine(customFontColor.r);
                    sw.WriteLine(customFontColor.g);
                    sw.WriteLine(customFontColor.b);
                    sw.WriteLine(customTileColor.r);
                    sw.WriteLine(customTileColor.g);
                    sw.WriteLine(customTileColor.b);
                    sw.WriteLine(customTileFontColor.r);
                    sw.WriteLine(customTileFontColor.g);
                    sw.WriteLine(customTileFontColor.b);
                    break;
                case 4:
                    sw.WriteLine(cboxEnabled);
                    break;
                case 5:
                    sw.WriteLine(tileDragSetting);
                    sw.WriteLine(questionOrderSetting);
                    sw.WriteLine(wordHangtimeSetting);
                    sw.WriteLine(screenRotateSetting);
                    sw.WriteLine(deleteSetting);
                    sw.WriteLine(autosaveSetting);
                    break;
                default: break;
            }
		}
        sw.Close();
	}

	// LOAD THE DATA FILE ----------------------------------------------------------
	public void LoadMainFile() {
		// Reads from the persistent data folder.
		LoadMainFile(Application.persistentDataPath);
	}
}
