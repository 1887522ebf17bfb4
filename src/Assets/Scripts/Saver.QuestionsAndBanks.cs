/*
 * Builds, orders and serves the word data that quizzes use, and drives the per-frame loading
 * screen that hides word-bank loading and scene changes. Banks move through the status codes 0 to
 * 3 in wordBankStatus. CreateBank queues a block, Update loads queued blocks one at a time once
 * the loading screen is fully opaque, and CompileBank merges loaded sub-blocks into either a
 * filtered quiz bank or a bank stored under a list code. When the screen fades out, Update builds
 * the filtered bank, saves a pending custom quiz, and either loads the target scene or calls
 * PingLoaded, which finishes cardbox bank creation. Custom quiz, cardbox and index files live in
 * persistentDataPath, and Synchronize rebuilds the indexes from the files on disk.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public partial class Saver : MonoBehaviour
{
    
    // Restructures question list to make question by question data structure work
    public void ConstructQuestionList()
    {
        // Groups the flat parallel lists into one QuestionHolder per alphagram. pooledUniques and
        // pooledCounts hold one entry per alphagram, while the word-level lists hold one entry per
        // word in the same order and are read through the shared cursor words. For example,
        // uniques [A, B] with counts [2, 1] and words [w1, w2, w3] give A holding w1 and w2, and B
        // holding w3.
        pooledQuestions = new List<QuestionHolder>();
        QuestionHolder currQ;
        int alpha, words = 0;
        for (alpha = 0; alpha < pooledUniques.Count; alpha++)
        {
            // Stops creating questions once every word is used, so a counts list that claims more
            // words than exist yields fewer questions instead of reading past the end.
            if (words >= pooledWords.Count)
            {
                break;
            }
            currQ = new QuestionHolder();
            currQ.alphagram = pooledUniques[alpha];
            currQ.uniqueCount = pooledCounts[alpha];
            int word;
            for (word = 0; word < pooledCounts[alpha]; word++)
            {
                // Same guard inside the word loop: the last question may receive fewer words than
                // its count says.
                if (words >= pooledWords.Count)
                {
                    break;
                }
                currQ.anagrams.Add(pooledWords[words]);
                currQ.backHooks.Add(pooledBacks[words]);
                currQ.frontHooks.Add(pooledFronts[words]);
                currQ.innerFrontHooks.Add(pooledInnerFronts[words]);
                currQ.innerBackHooks.Add(pooledInnerBacks[words]);
                // Without play data each word scores 0, so ordering by play leaves every question
                // tied.
                if (pooledPlays == null)
                {
                    currQ.play.Add(0);
                    currQ.lowestPlay = 0;
                }
                    
                else
                {
                    currQ.play.Add(pooledPlays[words]);
                    // A stored lowest value of 0 counts as unset and is replaced by this word's
                    // value, so the first word always sets it; after that only a smaller value
                    // replaces it. For example, plays 40, 25 and 60 give 40, then 25, and it stays
                    // 25.
                    if (pooledPlays[words] < currQ.lowestPlay || currQ.lowestPlay == 0)
                    {
                        currQ.lowestPlay = pooledPlays[words];
                    }
                }
                if (pooledProbs == null)
                {
                    // Without probability data each word takes the alphagram's position in the
                    // incoming order, so ordering by probability keeps that order.
                    currQ.prob.Add(alpha);
                    currQ.lowestProb = alpha;
                }
                    
                else
                {
                    currQ.prob.Add(pooledProbs[words]);
                    if (pooledProbs[words] < currQ.lowestProb || currQ.lowestProb == 0)
                    {
                        currQ.lowestProb = pooledProbs[words];
                    }
                }
                words++;
            }
            // Overwrites the count read from pooledCounts with the number of words actually added,
            // which differs only when the words ran out; the flattening loop below indexes up to
            // this count.
            currQ.uniqueCount = currQ.anagrams.Count;
            pooledQuestions.Add(currQ);
        }
 
        // Only these three settings reorder; any other value keeps the incoming order. List.Sort
        // is not stable, so questions with equal keys may change places.
        if (questionOrderSetting == ORDER_ALPHA)
        {
            pooledQuestions.Sort(delegate (QuestionHolder x, QuestionHolder y) { return x.alphagram.CompareTo(y.alphagram); });
        }
        if (questionOrderSetting == ORDER_PLAY)
        {
            pooledQuestions.Sort(delegate (QuestionHolder x, QuestionHolder y) { return x.lowestPlay.CompareTo(y.lowestPlay); });
        }
        if (questionOrderSetting == ORDER_PROB)
        {
            pooledQuestions.Sort(delegate (QuestionHolder x, QuestionHolder y) { return x.lowestProb.CompareTo(y.lowestProb); });
        }
 
        // Reorganizes the data after ordering occurs
        List<string> newAlphas = new List<string>();
        List<string> newBacks = new List<string>();
        List<string> newFronts = new List<string>();
        List<string> newAnagrams = new List<string>();
        List<string> newUniques = new List<string>();
        List<int> newCounts = new List<int>();
        List<string> newInnerBacks = new List<string>();
        List<string> newInnerFronts = new List<string>();
        List<int> newPlays = new List<int>();
        List<int> newProbs = new List<int>();
        int q;
        // Flattens the sorted questions back into parallel lists, keeping each word next to its
        // own hooks, play and probability. pooledAlphas gets the alphagram repeated once per word,
        // and pooledPlays and pooledProbs are non-null afterwards even if they were null before.
        for (q = 0; q < pooledQuestions.Count; q++)
        {
            currQ = pooledQuestions[q];
            newUniques.Add(currQ.alphagram);
            newCounts.Add(currQ.uniqueCount);
            int innerLoop;
            for (innerLoop = 0; innerLoop < currQ.uniqueCount; innerLoop++)
            {
                newAlphas.Add(currQ.alphagram);
                newBacks.Add(currQ.backHooks[innerLoop]);
                newFronts.Add(currQ.frontHooks[innerLoop]);
                newAnagrams.Add(currQ.anagrams[innerLoop]);
                newInnerBacks.Add(currQ.innerBackHooks[innerLoop]);
                newInnerFronts.Add(currQ.innerFrontHooks[innerLoop]);
                newPlays.Add(currQ.play[innerLoop]);
                newProbs.Add(currQ.prob[innerLoop]);
            }
                
        }
        // Assigns new lists instead of clearing the old ones, so lists handed out earlier by the
        // getters keep the old order.
        pooledUniques = newUniques;
        pooledCounts = newCounts;
        pooledAlphas = newAlphas;
        pooledBacks = newBacks;
        pooledFronts = newFronts;
        pooledWords = newAnagrams;
        pooledInnerBacks = newInnerBacks;
        pooledInnerFronts = newInnerFronts;
        pooledPlays = newPlays;
        pooledProbs = newProbs;
    }

    /// <summary>
    /// Each getter returns the stored list itself, not a copy, so changes a caller makes show up in
    /// the shared data, and a later rebuild is seen only by calling again.
    /// </summary>
    public List<string> GetPooledAlphas()
    {
        return pooledAlphas;
    }

    public List<string> GetPooledBacks()
    {
        return pooledBacks;
    }

    public List<string> GetPooledFronts()
    {
        return pooledFronts;
    }

    public List<string> GetPooledWords()
    {
        return pooledWords;
    }

    public List<string> GetPooledUniques()
    { 
        return pooledUniques;
    }

    public List<int> GetPooledCounts()
    {
        return pooledCounts;
    }

    public List<string> GetPooledInnerBacks()
    {
        return pooledInnerBacks;
    }

    public List<string> GetPooledInnerFronts()
    {
        return pooledInnerFronts;
    }

    public List<int> GetPooledPlays()
    {
        return pooledPlays;
    }

    public List<QuestionHolder> GetPooledQuestions()
    {
        return pooledQuestions;
    }
    /// <summary>
    /// Written as the first line of the next custom quiz file by SaveCustomQuiz.
    /// </summary>
    public void SetCustomQuizNumQns(int num)
    {
        customQuizNumQns = num;
    }

    public Color GetCurrentColor()
    {
        return currentBGColor;
    }
    /// <summary>
    /// Only records the target and a flag. Update fades the loading screen in, clears smoothTransit
    /// at full opacity, and changes scene on the fade-out that follows.
    /// </summary>
    public void SmoothTransit(string room)
    {
        targetRoom = room;
        smoothTransit = true;
    }

    public void TransitColor(Color col)
    {
        // Ignored while colorUsage is nonzero. The RGB difference is split into
        // colorChangeResetSteps equal per-frame steps; with 10 steps and red going from 0.2 to
        // 0.7, red moves by 0.05 each frame.
        if (colorUsage == 0)
        {
            targetBGColor = col;
            // How much to change each time in RGB
            colorChangeSpeed = new Vector3((targetBGColor.r - currentBGColor.r)/colorChangeResetSteps,
                (targetBGColor.g - currentBGColor.g) / colorChangeResetSteps,
                (targetBGColor.b - currentBGColor.b) / colorChangeResetSteps);
            // How many times it should change RGB
            colorChangeSteps = colorChangeResetSteps;
            // A flag
            colorChanging = true;
        }
        
    }

    /**************************BIG CORE UPDATE****************************************/
    void Update()
    {
        // Essential for scene transitions
        if (loadTimer > 0)
        {
            // Counts down once; StartCall runs on the frame the timer crosses zero and not again
            // until loadTimer is set positive elsewhere.
            loadTimer -= Time.deltaTime;
            if (loadTimer <= 0)
            {
                StartCall();
            }
        }

        // While a process code is set, its handler is called every frame. The two cardbox-plus
        // prepare codes share one handler, unknown codes do nothing, and processRunning is not
        // changed here.
        if (processRunning >= 0)
        {
            switch (processRunning)
            {
                case PROCESS_LOADALL:
                    ProcessCarryOutLoadAll();
                    break;
                case PROCESS_LOADCARDBOXPLUS:
                    ProcessCarryOutLoadCardboxPlus(Application.persistentDataPath);
                    break;
                case PROCESS_PREPAREPOOLSCBOXPLUSBANK:
                case PROCESS_PREPAREPOOLSCBOXPLUSCREA:
                    ProcessCarryOutPreparePoolsCboxPlus();
                    break;
                default:
                    break;
            }
        }

        // Essential for play timing
        if (playtiming)
        {
            // Accumulates seconds only while playtiming is set.
            playtime += Time.deltaTime;
        }

        /************Smooth BG Shifting*********************************/
        if (colorChanging){
            // Steps are counted per frame, not per second, so how long the change takes depends on
            // frame rate. With 10 steps, nine frames add the step and the tenth snaps to the
            // target, which removes any leftover rounding.
            if (colorChangeSteps > 1)
            {
                // A Color built from three components has alpha 1.
                currentBGColor = new Color(currentBGColor.r + colorChangeSpeed.x, 
                    currentBGColor.g + colorChangeSpeed.y, currentBGColor.b + colorChangeSpeed.z);
                colorChangeSteps -= 1;
            } else
            {
                currentBGColor = targetBGColor;
                colorChangeSteps = 0;
                colorChanging = false;
            }

            Camera.main.backgroundColor = currentBGColor;
        }
        
        /******************************************************************************/
        // Checks if there is a bank that's ready to go
        if (checkBanks && currentLoading < 0)
        {
            // Bank loading runs as a state machine over wordBankStatus: 1 means created by
            // CreateBank and waiting, 2 means loading, 3 means loaded. This branch picks the first
            // waiting block and the else branch loads it, so a search and a load step never happen
            // in the same frame.
            int i;
            bool foundBlock = false;
            // Locates blocks that are ready to go
            for (i = 0; i < wordBanks.Length; i++)
            {
                if (wordBankStatus[i] == 1)
                {
                    currentLoading = i;
                    foundBlock = true;
                    break;
                }
            }
            // With no block waiting, every queued load is done. Outside filter loads, a
            // nonnegative wordListCode is compiled straight from the loaded sub-blocks. checkBanks
            // is cleared either way, which lets the screen fade out once loading and smoothTransit
            // are also clear.
            if (!foundBlock)
            {
                if (!filterLoad)
                {
                    if(wordListCode < 0)
                    {
                        checkBanks = false;
                    } else
                    {
                        CompileBank(wordListCode);
                    }
                } 
                checkBanks = false;
            }
            
        } else if (currentLoading >= 0 && loadAlpha >= 1)
        {
            // Loading begins only once loadAlpha has reached 1, so the screen is fully covered
            // first.
            if (wordBankStatus[currentLoading] == 1)
            {
                // The dictionary picks which arranged list the block loads from; any value other
                // than DICT_CSW2015 uses the TWL lists.
                if (dictionary == DICT_CSW2015)
                {
                    Debug.Log("Loading : " + currentLoading);
                    wordBanks[currentLoading].AsyncLoadStart(arrangedLists[currentLoading]);
                } else
                {
                    wordBanks[currentLoading].AsyncLoadStart(arrangedListsTWL[currentLoading]);
                }
                
                wordBankStatus[currentLoading] = 2;
            } else if (wordBankStatus[currentLoading] == 2)
            {
                // AsyncLoadWords is called once per frame while the bank reports asyncLoad. When
                // that ends, the block is marked loaded and currentLoading goes back to -1, so the
                // next frame searches for the next waiting block.
                if (wordBanks[currentLoading].asyncLoad){
                    wordBanks[currentLoading].AsyncLoadWords();
                }
                else
                {
                    wordBankStatus[currentLoading] = 3;
                    currentLoading = -1;
                }
            }

        }


        // Counts only while the screen is fully opaque, so the loading screen stays up at least
        // this long after it fills; CreateBank(list, lens) sets it to 2 seconds.
        if (quickLoadTimer > 0 && loadAlpha >= 1)
        {
            quickLoadTimer -= Time.deltaTime;
            if (quickLoadTimer <= 0)
            {
                loading = false;
            }
        }


        // Loading screen fade-in                    
        if (checkBanks || loading|| smoothTransit)
        {
            if (loadAlpha < 1)
            {

                loadAlpha += 1.2f * Time.deltaTime;

                if (loadAlpha >= 1)
                {
                    loadAlpha = 1;
                    // smoothTransit acts as a one-shot trigger: clearing it here lets the
                    // fade-out, and the scene change inside it, start on a later frame.
                    smoothTransit = false;
                }
            }
        }
        else
        {
            if (loadAlpha > 0)
            {
                // The exact value 1 holds only on the first fade-out frame, because the
                // subtraction below drops it under 1. This makes the bank compile and scene change
                // run once per fade-out.
                if (loadAlpha == 1)
                {
                    if (filterLoad)
                    {
                        // Builds filterWordBank from the current filters; an empty result keeps
                        // the current scene and queues the prompt that is shown when the fade
                        // ends.
                        CompileBank();
                        //Scene changes only when bank has loaded words and moving to quiz room
                        if (filterWordBank.anagrams.Count > 0)
                        {
                            // A non-empty customNameTemp saves the current filters under that name
                            // before leaving.
                            if (customNameTemp != "")
                            {
                                SaveCustomQuiz(customNameTemp);
                            }
                            
                            // Moving from the Landing Page to itself does not reload the scene;
                            // PingLoaded runs instead, which is how cardbox creation finishes
                            // after its banks load.
                            if (SceneManager.GetActiveScene().name.Equals("Landing Page") && targetRoom.Equals("Landing Page"))
                            {
                                PingLoaded();
                            } else
                            {
                                SceneManager.LoadScene(targetRoom);
                            }
                               
                        } else
                        {
                            displayEmptyPrompt = true;
                        }
                    }
                    // Generic scene change without any bank loads
                    else if(targetRoom != "")
                    {
                        if (SceneManager.GetActiveScene().name.Equals("Landing Page") && targetRoom.Equals("Landing Page"))
                        {
                            PingLoaded();
                        }
                        else
                        {
                            SceneManager.LoadScene(targetRoom);
                        }
                    }
                    

                    
                }

                loadAlpha -= 1.2f * Time.deltaTime;

                if (loadAlpha <= 0)
                {
                    // The empty-filter prompt waits until the screen is fully clear and is shown
                    // once.
                    if (displayEmptyPrompt)
                    {
                        GameObject.Find("Main Menu").GetComponent<MainMenu>().DisplayPrompt("Oops, a quiz could\nnot be generated\nwith the given filters.");
                        displayEmptyPrompt = false;
                    }

                    quickPlayDisplayed = -1;
                    loadAlpha = 0;
                }
            }
        }

        // Loading animation progression
        if (loadAlpha > 0)
        {
            // Advances the loading animation one letter every 0.2 seconds, wrapping to 0 after the
            // last of loadLetters. The early return only skips the rest of this block, since it is
            // the last work in Update.
            if (loadWordTimer > 0)
            {
                loadWordTimer -= Time.deltaTime;
                return;
            }

            if (loadWordIndex < loadLetters.Length - 1)
            {
                loadWordIndex += 1;
            }
            else
            {
                loadWordIndex = 0;
            }


            loadWordTimer = 0.2f;
        }

    }

    /*********************************************************************************/
    public string[] GetWordListNames()
    {
        // Returns the CSW2015 arrays only for that dictionary; every other value gets the TWL
        // arrays.
        if (dictionary == DICT_CSW2015)
        {
            return wordListStrings;
        }
        return wordListStringsTWL;
    }

    public string[] GetTooltipNames()
    {
        if (dictionary == DICT_CSW2015)
        {
            return wordListTooltips;
        }
        return wordListTooltipsTWL;
    }

    public bool CardboxNameAvail(string n)
    {
        // The name files is reserved. Any other name is rejected only when an existing cardbox has
        // exactly the same name, compared case-sensitively.
        if(n.Equals("files"))
        {
            return false;
        }

        for(int i = 0; i < cardboxesPlus.Count; i++)
        {
            if(cardboxesPlus[i].name.Equals(n))
            {
                return false;
            }
        }

        return true;
    }

    public void PingLoaded()
    {
        // Handles two separate flows: cardbox bank creation started by CreateBank(list, lens), and
        // cardbox-plus creation, which is skipped when the filters produced nothing.
        if (cardboxBankCreation)
        {
            // A null list means no alphagrams were given, so the pool-preparing process starts
            // instead of a bank being built here.
            if (bankCreationList == null)
            {
                ProcessStartPreparePoolsCboxPlusBank();
            }
            else
            {
                WordBank createBank = new WordBank();
                WordBank sourceBank;
                int i, j, anagramCount, uniqueIndex, firstAnagramIndex;
                string currAlpha;
                // Indexed by word length minus 2: a 2-letter alphagram maps to TWOS and a 9-letter
                // one to NINES_EVEN.
                int[] lengthToIndex = new int[] { TWOS, THREES, FOURS_EVEN, FIVES_EVEN, SIXES_EVEN, SEVENS_EVEN, EIGHTS_EVEN, NINES_EVEN };
                for (i = 0; i < bankCreationList.Count; i++)
                {
                    currAlpha = bankCreationList[i];
                    sourceBank = wordBanks[lengthToIndex[currAlpha.Length - 2]];
                    // A length bank that is not built yet is compiled now from its loaded
                    // sub-blocks, using the same CompileBank(int) that Update uses.
                    if (sourceBank == null)
                    {
                        CompileBank(lengthToIndex[currAlpha.Length - 2]);
                        sourceBank = wordBanks[lengthToIndex[currAlpha.Length - 2]];
                    }
                    // Each alphagram's anagrams sit in a contiguous run of the per-word lists,
                    // starting at its first match in alphagrams, and the run length comes from
                    // uniqueCounts at its position in uniques. For example, first index 40 and
                    // count 3 copy entries 40, 41 and 42. An alphagram missing from either list is
                    // skipped.
                    firstAnagramIndex = sourceBank.alphagrams.IndexOf(currAlpha);
                    uniqueIndex = sourceBank.uniques.IndexOf(currAlpha);
                    if (firstAnagramIndex > -1 && uniqueIndex > -1)
                    {
                        createBank.uniques.Add(currAlpha);
                        anagramCount = sourceBank.uniqueCounts[uniqueIndex];
                        createBank.uniqueCounts.Add(anagramCount);

                        for (j = firstAnagramIndex; j < firstAnagramIndex + anagramCount; j++)
                        {
                            createBank.anagrams.Add(sourceBank.anagrams[j]);
                            createBank.backHooks.Add(sourceBank.backHooks[j]);
                            createBank.frontHooks.Add(sourceBank.frontHooks[j]);
                            createBank.alphagrams.Add(currAlpha);
                            createBank.playability.Add(sourceBank.playability[j]);
                            createBank.probability.Add(sourceBank.probability[j]);
                            createBank.innerBacks.Add(sourceBank.innerBacks[j]);
                            createBank.innerFronts.Add(sourceBank.innerFronts[j]);
                        }
                    }

                }

                // The finished bank is handed to the MainMenu component on the object found by
                // name in the scene.
                GameObject.Find("Main Menu").GetComponent<MainMenu>().PingBank(createBank);
            }

            // Both flags are cleared on both paths, so a later PingLoaded does not repeat the
            // creation.
            cardboxBankCreation = false;
            bankCreationList = null;
        }
        else if(cardboxPlusCreation)
        {
            if (!displayEmptyPrompt)
            {
                ProcessStartPreparePoolsCboxPlusCrea();
            }
        }
    }

    public void DeleteCardboxPlus(CardboxPlus plus)
    {
        if (plus != null)
        {

            // The path is built before removal. The file is deleted only if the cardbox was in the
            // list and deleteSetting is 1, and the index is rewritten whenever the cardbox was
            // removed.
            string filename = Application.persistentDataPath + CARDBOX_PLUS_FILE + plus.name + ".txt";
            if (cardboxesPlus.Remove(plus))
            {
                if (File.Exists(filename) && deleteSetting == 1)
                {
                    File.Delete(filename);
                }
                SaveCardboxesPlus(false);
            }

            // The active cardbox is cleared even when plus was not in the list.
            cardboxPlusActive = null;
        }
    }

    public void CreateEmptyCardbox(string name)
    {
        // Writes the new cardbox's own file first, then the index that lists every cardbox.
        CardboxPlus createCBP = new CardboxPlus(mmLink, this, name);
        cardboxesPlus.Add(createCBP);
        SaveCardboxPlus(createCBP);
        SaveCardboxesPlus(false);
    }

    public int GetWordListCode()
    {
        return wordListCode;
    }

    public bool IsFilterLoad()
    {
        return filterLoad;
    }
    // Default point of entry for the file loader
    public void LoadCustomController(string filename)
    {
        // Passes -1 as the question count.
        LoadCustomController(filename, -1);
    }

    public void Synchronize()
    {
        // Rebuilds the four index files from the .txt files actually present, adds any file the
        // loaded indexes lack, and reports how many were added.
        int lost = 0;
        List<string> savedFiles = new List<string>();
        List<string> customFiles = new List<string>();
        List<string> cardboxFiles = new List<string>();
        List<string> cardboxPlusFiles = new List<string>();
        string[] directoryString = Directory.GetFiles(Application.persistentDataPath, "*.txt");
        int loop;
        // Skips the data path plus one separator; for a path of length 20, names start at
        // character 21.
        int shave = Application.persistentDataPath.Length + 1;
        // Each file constant drops its first character so it matches names relative to
        // persistentDataPath.
        string customQ = CUSTOM_QUIZ_FILE.Substring(1);
        string savedQ = SAVED_QUIZ_FILE.Substring(1);
        string cardboxQ = CARDBOX_QUIZ_FILE.Substring(1);
        string cardboxPlusQ = CARDBOX_PLUS_FILE.Substring(1);
        string cardboxPlusOldQ = CARDBOX_PLUS_FILE_OLD.Substring(1);
        for (loop = 0; loop < directoryString.Length; loop++)
        {
            directoryString[loop] = directoryString[loop].Substring(shave);
            // The prefix is cut off, and the last four characters, the .txt extension, are
            // dropped: with a 6-character prefix, a 14-character name keeps characters 6 to 9. The
            // order of these tests decides which prefix claims a name that starts with more than
            // one of them.
            if (directoryString[loop].StartsWith(customQ))
            {
                directoryString[loop] = directoryString[loop].Substring(customQ.Length, directoryString[loop].Length - customQ.Length - 4);
                customFiles.Add(directoryString[loop]);
            }
            else if (directoryString[loop].StartsWith(savedQ))
            {
                directoryString[loop] = directoryString[loop].Substring(savedQ.Length, directoryString[loop].Length - savedQ.Length - 4);
                savedFiles.Add(directoryString[loop]);
            }
            else if (directoryString[loop].StartsWith(cardboxPlusQ))
            {
                directoryString[loop] = directoryString[loop].Substring(cardboxPlusQ.Length, directoryString[loop].Length - cardboxPlusQ.Length - 4);
                cardboxPlusFiles.Add(directoryString[loop]);
            } else if (directoryString[loop].StartsWith(cardboxPlusOldQ))
            {
                // Files with the old cardbox-plus prefix are listed, then renamed on disk to the
                // current prefix under the same name.
                directoryString[loop] = directoryString[loop].Substring(cardboxPlusOldQ.Length, directoryString[loop].Length - cardboxPlusOldQ.Length - 4);
                cardboxPlusFiles.Add(directoryString[loop]);

                string oldCB = Application.persistentDataPath + CARDBOX_PLUS_FILE_OLD + directoryString[loop] + ".txt";
                string newCB = Application.persistentDataPath + CARDBOX_PLUS_FILE + directoryString[loop] + ".txt";
                File.Move(oldCB, newCB);
            } else if (directoryString[loop].StartsWith(cardboxQ))
            {
                directoryString[loop] = directoryString[loop].Substring(cardboxQ.Length, directoryString[loop].Length - cardboxQ.Length - 4);
                cardboxFiles.Add(directoryString[loop]);
            }
            
        }

        // Missing saved quiz and custom quiz names are added to the live lists, and each added
        // saved quiz gets the current timestamp.
        for (loop = 0; loop < savedFiles.Count; loop++)
        {
            if (!savedQuizzes.Contains(savedFiles[loop]))
            {
                savedQuizzes.Add(savedFiles[loop]);
                savedQuizTimestamps.Add(GetTimeStamp());
                lost++;
            }
        }

        for (loop = 0; loop < customFiles.Count; loop++)
        {
            if (!customSaveFiles.Contains(customFiles[loop]))
            {
                customSaveFiles.Add(customFiles[loop]);
                lost++;
            }
        }

        // Legacy cardbox and cardbox-plus names go into new lists, so only the rewritten index
        // files change; the reloads below then refresh the in-memory data from them.
        List<string> cardboxLegacyNames = new List<string>();
        List<string> cardboxTimestamps = new List<string>();
        for (loop = 0; loop < cardboxes.Count; loop++)
        {
            cardboxLegacyNames.Add(cardboxes[loop].quizName);
            cardboxTimestamps.Add(cardboxes[loop].timestamp);
        }
        for (loop = 0; loop < cardboxFiles.Count; loop++)
        {
            if (!cardboxLegacyNames.Contains(cardboxFiles[loop]))
            {
                cardboxLegacyNames.Add(cardboxFiles[loop]);
                cardboxTimestamps.Add(GetTimeStamp());
                lost++;
            }
        }

        List<string> cardboxPlusNames = new List<string>();
        for (loop = 0; loop < cardboxesPlus.Count; loop++)
        {
            cardboxPlusNames.Add(cardboxesPlus[loop].name);
        }
        for (loop = 0; loop < cardboxPlusFiles.Count; loop++)
        {
            if (!cardboxPlusNames.Contains(cardboxPlusFiles[loop]))
            {
                cardboxPlusNames.Add(cardboxPlusFiles[loop]);
                lost++;
            }
        }

        // Rewrite the index files
        StreamWriter writer;
        // Each index file starts with its entry count; the saved quiz and legacy cardbox indexes
        // follow each name with its timestamp on the next line.
        writer = File.CreateText(Application.persistentDataPath + CUSTOM_QUIZ_FILES);
        writer.WriteLine(customSaveFiles.Count);
        for(loop = 0; loop < customSaveFiles.Count; loop++)
        {
            writer.WriteLine(customSaveFiles[loop]);
        }
        writer.Close();

        writer = File.CreateText(Application.persistentDataPath + SAVED_QUIZ_FILES);
        writer.WriteLine(savedQuizzes.Count);
        for (loop = 0; loop < savedQuizzes.Count; loop++)
        {
            writer.WriteLine(savedQuizzes[loop]);
            writer.WriteLine(savedQuizTimestamps[loop]);
        }
        writer.Close();

        writer = File.CreateText(Application.persistentDataPath + CARDBOX_QUIZ_FILES);
        writer.WriteLine(cardboxLegacyNames.Count);
        for (loop = 0; loop < cardboxLegacyNames.Count; loop++)
        {
            writer.WriteLine(cardboxLegacyNames[loop]);
            writer.WriteLine(cardboxTimestamps[loop]);
        }
        writer.Close();

        writer = File.CreateText(Application.persistentDataPath + CARDBOX_PLUS_FILES);
        writer.WriteLine(cardboxPlusNames.Count);
        for (loop = 0; loop < cardboxPlusNames.Count; loop++)
        {
            writer.WriteLine(cardboxPlusNames[loop]);
        }
        writer.Close();

        // Reloading after writing brings the in-memory lists in line with the new indexes.
        LoadQuizzes();
        LoadCustoms();
        LoadCardbox();
        LoadCardboxesPlus(false);

        GameObject.Find("Main Menu").GetComponent<MainMenu>().DisplayPrompt("Synchronized Successfully!\n" + lost + " lost files have been readded.");
    }

    public void LoadCustomController(string filename, int numqn)
    {
        // Existing filters are discarded first, so a missing file leaves the filter list empty and
        // LoadLevel is not called.
        NullifyFilters();
        string loadString = Application.persistentDataPath + CUSTOM_QUIZ_FILE + filename + ".txt";
        if (File.Exists(loadString))
        {
            StreamReader reader = File.OpenText(loadString);
            string read;
            int loop;
            int loop2;
            // The first line, the question count written by SaveCustomQuiz, is read and discarded.
            // The rest mirrors SaveCustomQuiz line for line, and a malformed line makes int.Parse
            // or bool.Parse throw.
            read = reader.ReadLine();
            read = reader.ReadLine(); // inc all setting
            incAllSetting = bool.Parse(read);
            read = reader.ReadLine(); // howmany bubbles
            int howmanyfilters = int.Parse(read);
            QuizFilterController load;
            QuizFilter loadF;
            for (loop = 0; loop < howmanyfilters; loop++)
            {
                load = new QuizFilterController();
                read = reader.ReadLine(); // word length
                load.wordLength = int.Parse(read);
                read = reader.ReadLine(); // howmany filters

                int howmanysublines = int.Parse(read);
                for (loop2 = 0; loop2 < howmanysublines; loop2++)
                {
                    loadF = new QuizFilter();
                    read = reader.ReadLine(); // and
                    loadF.and = bool.Parse(read);
                    read = reader.ReadLine(); // not
                    loadF.not = bool.Parse(read);
                    read = reader.ReadLine(); // control
                    loadF.control = int.Parse(read);
                    read = reader.ReadLine(); // command
                    loadF.command = int.Parse(read);
                    read = reader.ReadLine(); // lower
                    loadF.lowerRange = int.Parse(read);
                    read = reader.ReadLine(); // upper
                    loadF.upperRange = int.Parse(read);
                    read = reader.ReadLine(); // matchstring
                    loadF.matchString = read;
                    read = reader.ReadLine(); // matchvalue
                    loadF.matchValue = int.Parse(read);
                    // Fix, replace zero word ranges with the match value
                    if (loadF.command == CustomFilter.NUM_ANAG)
                    {
                        // If either bound is zero, both bounds are set to matchValue, so a file
                        // with lower 0, upper 0 and match 3 loads as the range 3 to 3.
                        if (loadF.lowerRange == 0 || loadF.upperRange == 0)
                        {
                            loadF.lowerRange = loadF.matchValue;
                            loadF.upperRange = loadF.matchValue;
                        }
                    }
                    load.AddFilter(loadF);
                }
                filters.Add(load);
            }
            reader.Close();
            // LoadLevel runs only after every filter has been read.
            LoadLevel();
            
        }
    }

    public void SaveCustomQuiz(string filename)
    {
        SaveCustomQuiz(Application.persistentDataPath, filename);
    }

    public void SaveCustomQuiz(string path, string filename)
    {
        // The file holds the question count, the include-all flag and the number of controllers,
        // then for each controller its word length and filter count followed by eight lines per
        // filter. Booleans are written as True or False, which bool.Parse reads back.
        StreamWriter writer = File.CreateText(path + CUSTOM_QUIZ_FILE + filename + ".txt");
        writer.WriteLine(customQuizNumQns);
        writer.WriteLine(incAllSetting);
        writer.WriteLine(filters.Count);
        int loop;
        int loopin;
        QuizFilter write;
        for (loop = 0; loop < filters.Count; loop++)
        {
            writer.WriteLine(filters[loop].wordLength);
            writer.WriteLine(filters[loop].filters.Count);
            for (loopin = 0; loopin < filters[loop].filters.Count; loopin++)
            {
                write = filters[loop].filters[loopin];
                writer.WriteLine(write.and);
                writer.WriteLine(write.not);
                writer.WriteLine(write.control);
                writer.WriteLine(write.command);
                writer.WriteLine(write.lowerRange);
                writer.WriteLine(write.upperRange);
                writer.WriteLine(write.matchString);
                writer.WriteLine(write.matchValue);
            }
        }
        writer.Close();
    }

    public void CreateBank(List<string> alps, List<int> lens)
    {
        // Stores the request so PingLoaded can finish it. Each entry of lens plus 2 is used as a
        // word length, so 5 selects the sevens bank.
        cardboxBankCreation = true;
        bankCreationList = alps;
        int loop, index;
        bool ready = true;
        for (loop = 0; loop < lens.Count; loop++)
        {
            index = GetMainIndex(lens[loop] + 2);
            // Any length bank that is not fully loaded starts loading, and building the bank waits
            // for a loading screen cycle.
            if (wordBankStatus[index] != 3)
            {
                InitBank(index);
                ready = false;
            }
        }
        if (!ready)
        {
            // Shows the loading screen with the Landing Page as target. Once the banks finish and
            // the 2-second minimum passes, the fade-out calls PingLoaded when the Landing Page is
            // already active.
            targetRoom = "Landing Page";
            loading = true;
            quickLoadTimer = 2;
            filterLoad = false;
        }
        else
        {
            PingLoaded();
        }
    }
    public void CreateBank(int code)
    {
        // Only a block in status 0 is created, so repeated requests for the same block are
        // ignored; setting checkBanks hands it to the loader in Update.
        if (wordBankStatus[code] == 0)
        {
            wordBanks[code] = new WordBank();
            wordBanks[code].startProb = GetStartProbability(code);
            wordBankStatus[code] = 1;
            checkBanks = true;
        }
    }

    public bool IsCardboxPlus()
    {
        return cardboxPlusCreation;
    }
    public bool CustomListAnagramsIncluded(int ind)
    {
        // Reads only the include-all flag from the second line of the indexed custom quiz file;
        // returns false when the file is missing.
        string loadString = Application.persistentDataPath + CUSTOM_QUIZ_FILE + customSaveFiles[ind] + ".txt";
        if (File.Exists(loadString))
        {
            StreamReader reader = File.OpenText(loadString);
            string read;
            read = reader.ReadLine();
            read = reader.ReadLine(); // inc all setting
            reader.Close();
            
            return bool.Parse(read);
        }
        return false;
    }

    public void SetColorUsage(int c)
    {
        colorUsage = c;
    }

    public int GetColorUsage()
    {
        return colorUsage;
    }
    /// <summary>
    /// Gives the end of the inclusive sub-block range for a word length. For lengths 4 to 9 the end
    /// depends on the dictionary, and any other length gives -1.
    /// </summary>
    public int GetEndIndex(int leng)
    {
        switch (leng)
        {
            case 2:
                return TWOS;
            case 3:
                return THREES;
            case 4:
                if (dictionary == DICT_CSW2015)
                {
                    return FOURS_5625;
                }
                else
                {
                    return FOURS_4000;
                }
            case 5:
                if (dictionary == DICT_CSW2015)
                {
                    return FIVES_12917;
                }
                else
                {
                    return FIVES_9000;
                }
            case 6:
                if (dictionary == DICT_CSW2015)
                {
                    return SIXES_22938;
                }
                else
                {
                    return SIXES_16000;
                }
            case 7:
                if (dictionary == DICT_CSW2015)
                {
                    return SEVENS_34171;
                }
                else
                {
                    return SEVENS_25000;
                }
            case 8:
                if (dictionary == DICT_CSW2015)
                {
                    return EIGHTS_41883;
                }
                else
                {
                    return EIGHTS_31000;
                }
            case 9:
                if (dictionary == DICT_CSW2015)
                {
                    return NINES_42294;
                }
                else
                {
                    return NINES_31000;
                }
            default:
                return -1;
        }
        
    }

    public int GetMainIndex(int leng)
    {
        switch (leng)
        {
            case 2:
                return TWOS;            // 2S with other 2s
            case 3:
                return THREES;          // three's with other three's
            case 4:
                return FOURS_EVEN;      // fours with fours
            case 5:
                return FIVES_EVEN;               // fives with nines
            case 6:
                return SIXES_EVEN;               // sixes with sevens
            case 7:
                return SEVENS_EVEN;               // sevens with ones
            case 8:
                return EIGHTS_EVEN;               // eights with 3's
            case 9:
                return NINES_EVEN;               // nines with fives
            default:
                return -1;
        }
    }

    
    /// <summary>
    /// Start of the same inclusive range, which is the same for both dictionaries.
    /// </summary>
    public int GetStartIndex(int leng)
    {
        switch (leng)
        {
            case 2:
                return TWOS;
            case 3:
                return THREES;
            case 4:
                return FOURS_1000;
            case 5:
                return FIVES_1000;
            case 6:
                return SIXES_1000;
            case 7:
                return SEVENS_1000;
            case 8:
                return EIGHTS_1000;
            case 9:
                return NINES_1000;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Builds filterWordBank by running every filter over copies of the loaded sub-blocks for its
    /// word length, so Strip never changes the stored banks. Each block in the range must already
    /// be present in wordBanks.
    /// </summary>
    public void CompileBank()
    {
        filterWordBank = new WordBank();
        
        for (int i = 0; i < filters.Count; i++)
        {
            
            int j;
            int startIndex = GetStartIndex(filters[i].wordLength);
            int endIndex = GetEndIndex(filters[i].wordLength);

            // Only startIndex is checked, since both range functions return -1 for the same
            // lengths.
            if (startIndex != -1)
            {
                int uniqueIndex = 0;
                int anagramIndex = 0;
                for (j = startIndex; j <= endIndex; j++)
                {
                    // uniqueIndex is the number of anagrams in earlier blocks of this range and is
                    // passed to Strip as an offset: blocks of 100 and 80 anagrams get offsets 0
                    // and 100.
                    uniqueIndex = anagramIndex;
                    WordBank copy = wordBanks[j].Copy();
                    anagramIndex += copy.anagrams.Count;
                    copy.Strip(filters[i], uniqueIndex);
                    filterWordBank.Congrue(copy);
                }
            }
                
        }
        
    }

    // Direct creation of word bank (Necessary for Cardboxes)
    public void CompileBank(int code)
    {
        
        // Does nothing if the code's bank already exists, so an already built list bank is reused.
        if (wordBanks[code] == null)
        {
            WordBank newBank = new WordBank();
            // Codes that match no case keep startIndex at -1 and leave wordBanks[code] unset.
            int j, startIndex = -1, endIndex = SEVENS_15000;

            switch (code)
            {
                case SEVENS_EVEN:
                case SEVENS_RANDOM:
                case SEVENS_ANAG_1:
                case SEVENS_ANAG_2:
                case SEVENS_ANAG_MULTI:
                case SEVENS_STARTSWITH:
                case SEVENS_ENDSWITH:
                case SEVENS_ESSLESS:
                case SEVENS_KJQXZ:
                    startIndex = GetStartIndex(7);           // sevens w 1s
                    endIndex = GetEndIndex(7);               // sevens w 1s
                    break;
                case EIGHTS_EVEN:
                case EIGHTS_RANDOM:
                case EIGHTS_ANAG_1:
                case EIGHTS_ANAG_2:
                case EIGHTS_ANAG_MULTI:
                case EIGHTS_STARTSWITH:
                case EIGHTS_ENDSWITH:
                case EIGHTS_ESSLESS:
                case EIGHTS_KJQXZ:
                    startIndex = GetStartIndex(8);           // eights w 3s
                    endIndex = GetEndIndex(8);               // eights w 3s
                    break;
                case NINES_EVEN:
                case NINES_RANDOM:
                case NINES_ANAG_1:
                case NINES_ANAG_2:
                case NINES_ANAG_MULTI:
                case NINES_STARTSWITH:
                case NINES_ENDSWITH:
                case NINES_ESSLESS:
                case NINES_KJQXZ:
                    startIndex = GetStartIndex(9);           // nines w 5s
                    endIndex = GetEndIndex(9);               // nines w 5s
                    break;
                case SIXES_EVEN:
                case SIXES_RANDOM:
                case SIXES_ESSLESS:
                case SIXES_KJQXZ:
                case SIXES_BLOCKERS:
                    startIndex = GetStartIndex(6);           // sixes w 7s
                    endIndex = GetEndIndex(6);               // sixes w 7s
                    break;
                case FIVES_EVEN:
                case FIVES_RANDOM:
                case FIVES_ESSLESS:
                case FIVES_KJQXZ:
                case FIVES_BLOCKERS:
                    startIndex = GetStartIndex(5);           // fives w 9s
                    endIndex = GetEndIndex(5);               // fives w 9s
                    break;
                case FOURS_EVEN:
                case FOURS_RANDOM:
                case FOURS_ESSLESS:
                case FOURS_KJQXZ:
                case FOURS_BLOCKERS:
                    startIndex = GetStartIndex(4);          // fours w 4s
                    endIndex = GetEndIndex(4);              // fours w 4s
                    break;
                case THREES:
                    startIndex = GetStartIndex(3);          // 3s w 3s
                    endIndex = GetEndIndex(3);              // 3s w 3s
                    break;
                case TWOS:
                    startIndex = GetStartIndex(2);          // 2s w 2s
                    endIndex = GetEndIndex(2);              // 2s w 2s
                    break;
            }
            if (startIndex != -1)
            {
                for (j = startIndex; j <= endIndex; j++)
                {
                    WordBank copy = wordBanks[j].Copy();
                    // Each copy is stripped by the list code, and what remains is merged into one
                    // bank stored under that code.
                    copy.Strip(code);
                    newBank.Congrue(copy);
                }
                wordBanks[code] = newBank;
            }


        }
    }

    public void AddFilter(QuizFilterController cont)
    {
        filters.Add(cont);
    }

    /// <summary>
    /// Assigns a new list instead of clearing it, so a list returned earlier by GetFilters keeps
    /// its filters.
    /// </summary>
    public void NullifyFilters()
    {
        filters = new List<QuizFilterController>();
    }
    public List<QuizFilterController> GetFilters()
    {
        return filters;
    }

    /// <summary>
    /// Queues every block the current filters need; repeated lengths do no harm because CreateBank
    /// skips blocks already created.
    /// </summary>
    public void InitBank()
    {
        int i;
        for (i = 0; i < filters.Count; i++)
        {
            if (filters[i].wordLength == 2)
            {
                InitBank(TWOS);
            }
            else if (filters[i].wordLength == 3)
            {
                InitBank(THREES);
            }
            else if(filters[i].wordLength == 4)
            {
                InitBank(FOURS_EVEN);
            }
            else if (filters[i].wordLength == 5)
            {
                InitBank(FIVES_EVEN);
            }
            else if (filters[i].wordLength == 6)
            {
                InitBank(SIXES_EVEN);
            }
            else if (filters[i].wordLength == 7)
            {
                InitBank(SEVENS_EVEN);
            }
            else if (filters[i].wordLength == 8)
            {
                InitBank(EIGHTS_EVEN);
            }
            else if (filters[i].wordLength == 9)
            {
                InitBank(NINES_EVEN);
            }
        }
    }

    public void InitBank(int code)
    {
        // Direct bank load
        if (code >= SEVENS_1000 && code <= SEVENS_34171)
        {
            // Codes inside the sub-block ranges, the two short lengths and the NEW_2019 range are
            // single blocks and are queued directly.
            CreateBank(code);
            return;
        }
        if (code >= EIGHTS_1000 && code <= EIGHTS_41883)
        {
            CreateBank(code);
            return;
        }
        if (code >= NINES_1000 && code <= NINES_42294)
        {
            CreateBank(code);
            return;
        }
        if (code >= SIXES_1000 && code <= SIXES_22938)
        {
            CreateBank(code);
            return;
        }
        if (code >= FIVES_1000 && code <= FIVES_12917)
        {
            CreateBank(code);
            return;
        }
        if (code >= FOURS_1000 && code <= FOURS_5625)
        {
            CreateBank(code);
            return;
        }
        if (code == THREES || code == TWOS)
        {
            CreateBank(code);
            return;
        }
        if (code >= NEW_2019_2s && code <= NEW_2019_All)
        {
            CreateBank(code);
            return;
        }

        // List codes map to the sub-block range for their word length, and every block in that
        // range is queued; the list bank itself is built later by CompileBank(int) once those
        // blocks load.
        int startIndex = 0, endIndex = SEVENS_15000;

        switch (code)
        {
            case SEVENS_EVEN:                 // All of these blocks are sevens
            case SEVENS_RANDOM:
            case SEVENS_ANAG_1:
            case SEVENS_ANAG_2:
            case SEVENS_ANAG_MULTI:
            case SEVENS_STARTSWITH:
            case SEVENS_ENDSWITH:
            case SEVENS_ESSLESS:
            case SEVENS_KJQXZ:
                startIndex = GetStartIndex(7);           // sevens w 1s
                endIndex = GetEndIndex(7);               // sevens w 1s
                break;
            case EIGHTS_EVEN:                 // All of these blocks are eights
            case EIGHTS_RANDOM:
            case EIGHTS_ANAG_1:
            case EIGHTS_ANAG_2:
            case EIGHTS_ANAG_MULTI:
            case EIGHTS_STARTSWITH:
            case EIGHTS_ENDSWITH:
            case EIGHTS_ESSLESS:
            case EIGHTS_KJQXZ:
                startIndex = GetStartIndex(8);           // eights w 3s
                endIndex = GetEndIndex(8);               // eights w 3s
                break;
            case NINES_EVEN:                 // All of these blocks are nines
            case NINES_RANDOM:
            case NINES_ANAG_1:
            case NINES_ANAG_2:
            case NINES_ANAG_MULTI:
            case NINES_STARTSWITH:
            case NINES_ENDSWITH:
            case NINES_ESSLESS:
            case NINES_KJQXZ:
                startIndex = GetStartIndex(9);           // nines w 5s
                endIndex = GetEndIndex(9);               // nines w 5s
                break;
            case SIXES_EVEN:                 // All of these blocks are sixes
            case SIXES_RANDOM:
            case SIXES_ESSLESS:
            case SIXES_KJQXZ:
            case SIXES_BLOCKERS:
                startIndex = GetStartIndex(6);           // sixes w 7s
                endIndex = GetEndIndex(6);               // sixes w 7s
                break;
            case FIVES_EVEN:                 // All of these blocks are fives
            case FIVES_RANDOM:
            case FIVES_ESSLESS:
            case FIVES_KJQXZ:
            case FIVES_BLOCKERS:
                startIndex = GetStartIndex(5);           // fives w 9s
                endIndex = GetEndIndex(5);               // fives w 9s
                break;
            case FOURS_EVEN:                // All of these blocks are fours
            case FOURS_RANDOM:
            case FOURS_ESSLESS:
            case FOURS_KJQXZ:
            case FOURS_BLOCKERS:
                startIndex = GetStartIndex(4);          // fours w 4s
                endIndex = GetEndIndex(4);              // fours w 4s
                break;
            case THREES:                // Blocks are threes
                startIndex = GetStartIndex(3);          // 3s w 3s
                endIndex = GetEndIndex(3);              // 3s w 3s
                break;
            case TWOS:               // Blocks are twos
                startIndex = GetStartIndex(2);          // 2s w 2s
                endIndex = GetEndIndex(2);              // 2s w 2s
                break;
        }
        // Initialize banks to commence loading sequence
        int j;
        for (j = startIndex; j <= endIndex; j++)
        {
            CreateBank(j);
        }
    }
    public int GetProcessRunning()
    {
        return processRunning;
    }
    /// <summary>
    /// Setting a known process code makes Update call its handler every frame.
    /// </summary>
    public void SetProcessRunning(int run)
    {
        processRunning = run;
    }
    // Getters and setters for settings
    public int GetQuestionOrder()
    {
        return questionOrderSetting;
    }

    public void SetQuestionOrder(int i)
    {
        // ConstructQuestionList reads this to choose the sort key.
        questionOrderSetting = i;
    }

    public int GetTileDragSetting()
    {
        return tileDragSetting;
    }

    public void SetTileDragSetting(int i)
    {
        tileDragSetting = i;
    }

    public string GetTempSaveName()
    {
        return tempsavedname;
    }
}
