/*
 * Holds the Saver component's scene-loading state and the tables that name and describe each
 * numbered word list. The LoadLevel overloads record what to load and where: the target room, a
 * list code or save name, the active cardbox, the filter flag and a delay. Each then sets loading
 * to true. While loadAlpha is above zero, OnGUI draws a blackout tinted by loadAlpha and a
 * lettered tile. When a quick-play list or cardbox is set, it also draws that item's title and
 * subtitle, taking list entries from the CSW or TWL tables by one shared index. SaveAll writes
 * each save store in a fixed order, and OnApplicationPause writes a lock file each time the app is
 * paused.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System;

public partial class Saver : MonoBehaviour { 

	/// <summary>
	/// Batch-process state: -1 marks no running process and no target index. The step cap, file
	/// path and string list are only initialised here.
	/// </summary>
	int processRunning = -1;
	int processMaxSteps = 500;
	int processTargetIndex = -1;
	string processfilePath = "";
	List<string> processStringList = new List<string>();

	/// <summary>
	/// When non-empty, the next LoadLevel(int) call ignores its code and loads this custom quiz
	/// instead, then clears the value, so it affects one call only.
	/// </summary>
	string cardboxCustomLoadLevel = "";

	/// <summary>
	/// Subtitle drawn under the cardbox name in both cardbox branches of OnGUI.
	/// </summary>
	string cardboxMessage = "The cardbox quiz will take some time to load. Please be patient.";

	string cardboxPlusSaveName = "";

	/// <summary>
	/// CSW list titles, indexed directly by list code (OnGUI reads them with quickPlayDisplayed).
	/// Index 0 is blank, so real codes start at 1: 1-13 are single lengths, 14-43 are
	/// length-specific filters and 44-203 are the 1000-word bands. Within the bands, 4s are 44-49,
	/// 5s 50-62, 6s 63-85, 7s 86-119, 8s 120-161 and 9s 162-203. The last ten lists are 204-213,
	/// giving 214 entries to match numListCodes.
	/// </summary>
	string[] wordListStrings = new string[] {
		"",
		//Single lengths, with even probablilites
		"7s Even",
		"7s Random",
		"8s Even",
		"8s Random",
		"9s Even",
		"9s Random",
		"6s Even",
		"6s Random",
		"5s Even",
		"5s Random",
		"4s Even",
		"4s Random",
		"3s Random",
		//7 letter specific
		"7s Singletons",
		"7s Anagram 2",
		"7s Anagram 3+",
		"7s Starts With",
		"7s Ends With",
		"7s Essless*",
		"7s Power Tiles",
		//8 letter specific
		"8s Singletons",
		"8s Anagram 2",
		"8s Anagram 3+",
		"8s Starts With",
		"8s Ends With",
		"8s Essless*",
		"8s Power Tiles",
		//9 letter specific
		"9s Singletons",
		"9s Anagram 2",
		"9s Anagram 3+",
		"9s Starts With",
		"9s Ends With",
		"9s Essless*",
		"9s Power Tiles",
		//6 letter specific
		"6s Essless*",
		"6s Power Tiles",
		"6s Blockers",
		//5 letter specific
		"5s Essless*",
		"5s Power Tiles",
		"5s Blockers",
		//4 letter specific
		"4s Essless*",
		"4s Power Tiles",
		"4s Blockers",
		//bands walls of 1000 words
		"4s 1-1000",
		"4s 1001-2000",
		"4s 2001-3000",
		"4s 3001-4000",
		"4s 4001-5000",
		"4s 5001-5625",
		"5s 1-1000",
		"5s 1001-2000",
		"5s 2001-3000",
		"5s 3001-4000",
		"5s 4001-5000",
		"5s 5001-6000",
		"5s 6001-7000",
		"5s 7001-8000",
		"5s 8001-9000",
		"5s 9001-10000",
		"5s 10001-11000",
		"5s 11001-12000",
		"5s 12001-12917",
		"6s 1-1000",
		"6s 1001-2000",
		"6s 2001-3000",
		"6s 3001-4000",
		"6s 4001-5000",
		"6s 5001-6000",
		"6s 6001-7000",
		"6s 7001-8000",
		"6s 8001-9000",
		"6s 9001-10000",
		"6s 10001-11000",
		"6s 11001-12000",
		"6s 12001-13000",
		"6s 13001-14000",
		"6s 14001-15000",
		"6s 15001-16000",
		"6s 16001-17000",
		"6s 17001-18000",
		"6s 18001-19000",
		"6s 19001-20000",
		"6s 20001-21000",
		"6s 21001-22000",
		"6s 22001-22938",
		"7s 1-1000",
		"7s 1001-2000",
		"7s 2001-3000",
		"7s 3001-4000",
		"7s 4001-5000",
		"7s 5001-6000",
		"7s 6001-7000",
		"7s 7001-8000",
		"7s 8001-9000",
		"7s 9001-10000",
		"7s 10001-11000",
		"7s 11001-12000",
		"7s 12001-13000",
		"7s 13001-14000",
		"7s 14001-15000",
		"7s 15001-16000",
		"7s 16001-17000",
		"7s 17001-18000",
		"7s 18001-19000",
		"7s 19001-20000",
		"7s 20001-21000",
		"7s 21001-22000",
		"7s 22001-23000",
		"7s 23001-24000",
		"7s 24001-25000",
		"7s 25001-26000",
		"7s 26001-27000",
		"7s 27001-28000",
		"7s 28001-29000",
		"7s 29001-30000",
		"7s 30001-31000",
		"7s 31001-32000",
		"7s 32001-33000",
		"7s 33001-34171",
		"8s 1-1000",
		"8s 1001-2000",
		"8s 2001-3000",
		"8s 3001-4000",
		"8s 4001-5000",
		"8s 5001-6000",
		"8s 6001-7000",
		"8s 7001-8000",
		"8s 8001-9000",
		"8s 9001-10000",
		"8s 10001-11000",
		"8s 11001-12000",
		"8s 12001-13000",
		"8s 13001-14000",
		"8s 14001-15000",
		"8s 15001-16000",
		"8s 16001-17000",
		"8s 17001-18000",
		"8s 18001-19000",
		"8s 19001-20000",
		"8s 20001-21000",
		"8s 21001-22000",
		"8s 22001-23000",
		"8s 23001-24000",
		"8s 24001-25000",
		"8s 25001-26000",
		"8s 26001-27000",
		"8s 27001-28000",
		"8s 28001-29000",
		"8s 29001-30000",
		"8s 30001-31000",
		"8s 31001-32000",
		"8s 32001-33000",
		"8s 33001-34000",
		"8s 34001-35000",
		"8s 35001-36000",
		"8s 36001-37000",
		"8s 37001-38000",
		"8s 38001-39000",
		"8s 39001-40000",
		"8s 40001-41000",
		"8s 41000-41883",
		"9s 1-1000",
		"9s 1001-2000",
		"9s 2001-3000",
		"9s 3001-4000",
		"9s 4001-5000",
		"9s 5001-6000",
		"9s 6001-7000",
		"9s 7001-8000",
		"9s 8001-9000",
		"9s 9001-10000",
		"9s 10001-11000",
		"9s 11001-12000",
		"9s 12001-13000",
		"9s 13001-14000",
		"9s 14001-15000",
		"9s 15001-16000",
		"9s 16001-17000",
		"9s 17001-18000",
		"9s 18001-19000",
		"9s 19001-20000",
		"9s 20001-21000",
		"9s 21001-22000",
		"9s 22001-23000",
		"9s 23001-24000",
		"9s 24001-25000",
		"9s 25001-26000",
		"9s 26001-27000",
		"9s 27001-28000",
		"9s 28001-29000",
		"9s 29001-30000",
		"9s 30001-31000",
		"9s 31001-32000",
		"9s 32001-33000",
		"9s 33001-34000",
		"9s 34001-35000",
		"9s 35001-36000",
		"9s 36001-37000",
		"9s 37001-38000",
		"9s 38001-39000",
		"9s 39001-40000",
		"9s 40001-41000",
		"9s 41000-42294",
		"2s Random",
		"2019 2s",
		"2019 3s",
		"2019 4s",
		"2019 5s",
		"2019 6s",
		"2019 7s",
		"2019 8s",
		"2019 9s",
		"2019 All",

	};

	/// <summary>
	/// Subtitles at the same indexes as wordListStrings, so an entry added or moved in one array
	/// must be matched in the other. The band entries repeat their titles.
	/// </summary>
	string[] wordListTooltips = new string[] {
		"",
		//Single lengths, with even probablilites
		"Random seven letter words, but contains an equal amount from each probability band",
		"Totally random seven letter words",
		"Random eight letter words, but contains an equal amount from each probability band",
		"Totally random eight letter words",
		"Random nine letter words, but contains an equal amount from each probability band",
		"Totally random nine letter words",
		"Random six letter words, but contains an equal amount from each probability band",
		"Totally random six letter words",
		"Random five letter words, but contains an equal amount from each probability band",
		"Totally random five letter words",
		"Random four letter words, but contains an equal amount from each probability band",
		"Totally random four letter words",
		"Totally random three letter words",
		//7 letter specific
		"Random seven letter words with only 1 anagram",
		"Random seven letter words with exactly 2 anagrams",
		"Random seven letter words with 3 or more anagrams",
		"Random seven letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random seven letter words ending with any of the following :ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random seven letter words containing no esses",
		"Random seven letter words containing atleast one power tile (K J Q X Z)",
		//8 letter specific
		"Random eight letter words with only 1 anagram",
		"Random eight letter words with exactly 2 anagrams",
		"Random eight letter words with 3 or more anagrams",
		"Random eight letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random eight letter words ending with any of the following : ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random eight letter words containing no esses",
		"Random eight letter words containing atleast one power tile (K J Q X Z)",
		//9 letter specific
		"Random nine letter words with only 1 anagram",
		"Random nine letter words with exactly 2 anagrams",
		"Random nine letter words with 3 or more anagrams",
		"Random nine letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random nine letter words ending with any of the following : ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random nine letter words containing no esses",
		"Random nine letter words containing atleast one power tile (K J Q X Z)",
		//6 letter specific
		"Random six letter words containing no esses",
		"Random six letter words containing atleast one power tile (K J Q X Z)",
		"Random six letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//5 letter specific
		"Random five letter words containing no esses",
		"Random five letter words containing atleast one power tile (K J Q X Z)",
		"Random five letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//4 letter specific
		"Random four letter words containing no esses",
		"Random four letter words containing atleast one power tile (K J Q X Z)",
		"Random four letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//bands walls of 1000 words
		"4s 1-1000",
		"4s 1001-2000",
		"4s 2001-3000",
		"4s 3001-4000",
		"4s 4001-5000",
		"4s 5001-5625",
		"5s 1-1000",
		"5s 1001-2000",
		"5s 2001-3000",
		"5s 3001-4000",
		"5s 4001-5000",
		"5s 5001-6000",
		"5s 6001-7000",
		"5s 7001-8000",
		"5s 8001-9000",
		"5s 9001-10000",
		"5s 10001-11000",
		"5s 11001-12000",
		"5s 12001-12917",
		"6s 1-1000",
		"6s 1001-2000",
		"6s 2001-3000",
		"6s 3001-4000",
		"6s 4001-5000",
		"6s 5001-6000",
		"6s 6001-7000",
		"6s 7001-8000",
		"6s 8001-9000",
		"6s 9001-10000",
		"6s 10001-11000",
		"6s 11001-12000",
		"6s 12001-13000",
		"6s 13001-14000",
		"6s 14001-15000",
		"6s 15001-16000",
		"6s 16001-17000",
		"6s 17001-18000",
		"6s 18001-19000",
		"6s 19001-20000",
		"6s 20001-21000",
		"6s 21001-22000",
		"6s 22001-22938",
		"7s 1-1000",
		"7s 1001-2000",
		"7s 2001-3000",
		"7s 3001-4000",
		"7s 4001-5000",
		"7s 5001-6000",
		"7s 6001-7000",
		"7s 7001-8000",
		"7s 8001-9000",
		"7s 9001-10000",
		"7s 10001-11000",
		"7s 11001-12000",
		"7s 12001-13000",
		"7s 13001-14000",
		"7s 14001-15000",
		"7s 15001-16000",
		"7s 16001-17000",
		"7s 17001-18000",
		"7s 18001-19000",
		"7s 19001-20000",
		"7s 20001-21000",
		"7s 21001-22000",
		"7s 22001-23000",
		"7s 23001-24000",
		"7s 24001-25000",
		"7s 25001-26000",
		"7s 26001-27000",
		"7s 27001-28000",
		"7s 28001-29000",
		"7s 29001-30000",
		"7s 30001-31000",
		"7s 31001-32000",
		"7s 32001-33000",
		"7s 33001-34171",
		"8s 1-1000",
		"8s 1001-2000",
		"8s 2001-3000",
		"8s 3001-4000",
		"8s 4001-5000",
		"8s 5001-6000",
		"8s 6001-7000",
		"8s 7001-8000",
		"8s 8001-9000",
		"8s 9001-10000",
		"8s 10001-11000",
		"8s 11001-12000",
		"8s 12001-13000",
		"8s 13001-14000",
		"8s 14001-15000",
		"8s 15001-16000",
		"8s 16001-17000",
		"8s 17001-18000",
		"8s 18001-19000",
		"8s 19001-20000",
		"8s 20001-21000",
		"8s 21001-22000",
		"8s 22001-23000",
		"8s 23001-24000",
		"8s 24001-25000",
		"8s 25001-26000",
		"8s 26001-27000",
		"8s 27001-28000",
		"8s 28001-29000",
		"8s 29001-30000",
		"8s 30001-31000",
		"8s 31001-32000",
		"8s 32001-33000",
		"8s 33001-34000",
		"8s 34001-35000",
		"8s 35001-36000",
		"8s 36001-37000",
		"8s 37001-38000",
		"8s 38001-39000",
		"8s 39001-40000",
		"8s 40001-41000",
		"8s 41000-41883",
		"9s 1-1000",
		"9s 1001-2000",
		"9s 2001-3000",
		"9s 3001-4000",
		"9s 4001-5000",
		"9s 5001-6000",
		"9s 6001-7000",
		"9s 7001-8000",
		"9s 8001-9000",
		"9s 9001-10000",
		"9s 10001-11000",
		"9s 11001-12000",
		"9s 12001-13000",
		"9s 13001-14000",
		"9s 14001-15000",
		"9s 15001-16000",
		"9s 16001-17000",
		"9s 17001-18000",
		"9s 18001-19000",
		"9s 19001-20000",
		"9s 20001-21000",
		"9s 21001-22000",
		"9s 22001-23000",
		"9s 23001-24000",
		"9s 24001-25000",
		"9s 25001-26000",
		"9s 26001-27000",
		"9s 27001-28000",
		"9s 28001-29000",
		"9s 29001-30000",
		"9s 30001-31000",
		"9s 31001-32000",
		"9s 32001-33000",
		"9s 33001-34000",
		"9s 34001-35000",
		"9s 35001-36000",
		"9s 36001-37000",
		"9s 37001-38000",
		"9s 38001-39000",
		"9s 39001-40000",
		"9s 40001-41000",
		"9s 41000-42294",
		"Random two letter words",
		"Twos added in 2019",
		"Threes added in 2019",
		"Fours added in 2019",
		"Fives added in 2019",
		"Sixes added in 2019",
		"Sevens added in 2019",
		"Eights added in 2019",
		"Nines added in 2019",
		"All new words added in 2019",

	};

	/// <summary>
	/// TWL titles with the same indexing as the CSW table. TWL has fewer bands per length, so blank
	/// entries pad each group to the CSW count. For example, 4s has 4 bands plus 2 blanks, so 5s
	/// still starts at index 50. A padded code shows an empty title.
	/// </summary>
	string[] wordListStringsTWL = new string[] {
		"",
		//Single lengths, with even probablilites
		"7s Even",
		"7s Random",
		"8s Even",
		"8s Random",
		"9s Even",
		"9s Random",
		"6s Even",
		"6s Random",
		"5s Even",
		"5s Random",
		"4s Even",
		"4s Random",
		"3s Random",
		//7 letter specific
		"7s Singletons",
		"7s Anagram 2",
		"7s Anagram 3+",
		"7s Starts With",
		"7s Ends With",
		"7s Essless*",
		"7s Power Tiles",
		//8 letter specific
		"8s Singletons",
		"8s Anagram 2",
		"8s Anagram 3+",
		"8s Starts With",
		"8s Ends With",
		"8s Essless*",
		"8s Power Tiles",
		//9 letter specific
		"9s Singletons",
		"9s Anagram 2",
		"9s Anagram 3+",
		"9s Starts With",
		"9s Ends With",
		"9s Essless*",
		"9s Power Tiles",
		//6 letter specific
		"6s Essless*",
		"6s Power Tiles",
		"6s Blockers",
		//5 letter specific
		"5s Essless*",
		"5s Power Tiles",
		"5s Blockers",
		//4 letter specific
		"4s Essless*",
		"4s Power Tiles",
		"4s Blockers",
		//bands walls of 1000 words
		"4s 1-1000",
		"4s 1001-2000",
		"4s 2001-3000",
		"4s 3001-4214",
		"",
		"",
		"5s 1-1000",
		"5s 1001-2000",
		"5s 2001-3000",
		"5s 3001-4000",
		"5s 4001-5000",
		"5s 5001-6000",
		"5s 6001-7000",
		"5s 7001-8000",
		"5s 8001-9403",
		"",
		"",
		"",
		"",
		"6s 1-1000",
		"6s 1001-2000",
		"6s 2001-3000",
		"6s 3001-4000",
		"6s 4001-5000",
		"6s 5001-6000",
		"6s 6001-7000",
		"6s 7001-8000",
		"6s 8001-9000",
		"6s 9001-10000",
		"6s 10001-11000",
		"6s 11001-12000",
		"6s 12001-13000",
		"6s 13001-14000",
		"6s 14001-15000",
		"6s 15001-16564",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"7s 1-1000",
		"7s 1001-2000",
		"7s 2001-3000",
		"7s 3001-4000",
		"7s 4001-5000",
		"7s 5001-6000",
		"7s 6001-7000",
		"7s 7001-8000",
		"7s 8001-9000",
		"7s 9001-10000",
		"7s 10001-11000",
		"7s 11001-12000",
		"7s 12001-13000",
		"7s 13001-14000",
		"7s 14001-15000",
		"7s 15001-16000",
		"7s 16001-17000",
		"7s 17001-18000",
		"7s 18001-19000",
		"7s 19001-20000",
		"7s 20001-21000",
		"7s 21001-22000",
		"7s 22001-23000",
		"7s 23001-24000",
		"7s 24001-25257",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"8s 1-1000",
		"8s 1001-2000",
		"8s 2001-3000",
		"8s 3001-4000",
		"8s 4001-5000",
		"8s 5001-6000",
		"8s 6001-7000",
		"8s 7001-8000",
		"8s 8001-9000",
		"8s 9001-10000",
		"8s 10001-11000",
		"8s 11001-12000",
		"8s 12001-13000",
		"8s 13001-14000",
		"8s 14001-15000",
		"8s 15001-16000",
		"8s 16001-17000",
		"8s 17001-18000",
		"8s 18001-19000",
		"8s 19001-20000",
		"8s 20001-21000",
		"8s 21001-22000",
		"8s 22001-23000",
		"8s 23001-24000",
		"8s 24001-25000",
		"8s 25001-26000",
		"8s 26001-27000",
		"8s 27001-28000",
		"8s 28001-29000",
		"8s 29001-30000",
		"8s 30001-31475",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"9s 1-1000",
		"9s 1001-2000",
		"9s 2001-3000",
		"9s 3001-4000",
		"9s 4001-5000",
		"9s 5001-6000",
		"9s 6001-7000",
		"9s 7001-8000",
		"9s 8001-9000",
		"9s 9001-10000",
		"9s 10001-11000",
		"9s 11001-12000",
		"9s 12001-13000",
		"9s 13001-14000",
		"9s 14001-15000",
		"9s 15001-16000",
		"9s 16001-17000",
		"9s 17001-18000",
		"9s 18001-19000",
		"9s 19001-20000",
		"9s 20001-21000",
		"9s 21001-22000",
		"9s 22001-23000",
		"9s 23001-24000",
		"9s 24001-25000",
		"9s 25001-26000",
		"9s 26001-27000",
		"9s 27001-28000",
		"9s 28001-29000",
		"9s 29001-30000",
		"9s 30001-30843",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"2s Random",
		"2019 2s",
		"2019 3s",
		"2019 4s",
		"2019 5s",
		"2019 6s",
		"2019 7s",
		"2019 8s",
		"2019 9s",
		"2019 All",

	};

	/// <summary>
	/// TWL subtitles, padded with blanks exactly like wordListStringsTWL so both stay aligned with
	/// the CSW tables.
	/// </summary>
	string[] wordListTooltipsTWL = new string[] {
		"",
		//Single lengths, with even probablilites
		"Random seven letter words, but contains an equal amount from each probability band",
		"Totally random seven letter words",
		"Random eight letter words, but contains an equal amount from each probability band",
		"Totally random eight letter words",
		"Random nine letter words, but contains an equal amount from each probability band",
		"Totally random nine letter words",
		"Random six letter words, but contains an equal amount from each probability band",
		"Totally random six letter words",
		"Random five letter words, but contains an equal amount from each probability band",
		"Totally random five letter words",
		"Random four letter words, but contains an equal amount from each probability band",
		"Totally random four letter words",
		"Totally random three letter words",
		//7 letter specific
		"Random seven letter words with only 1 anagram",
		"Random seven letter words with exactly 2 anagrams",
		"Random seven letter words with 3 or more anagrams",
		"Random seven letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random seven letter words ending with any of the following :ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random seven letter words containing no esses",
		"Random seven letter words containing atleast one power tile (K J Q X Z)",
		//8 letter specific
		"Random eight letter words with only 1 anagram",
		"Random eight letter words with exactly 2 anagrams",
		"Random eight letter words with 3 or more anagrams",
		"Random eight letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random eight letter words ending with any of the following : ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random eight letter words containing no esses",
		"Random eight letter words containing atleast one power tile (K J Q X Z)",
		//9 letter specific
		"Random nine letter words with only 1 anagram",
		"Random nine letter words with exactly 2 anagrams",
		"Random nine letter words with 3 or more anagrams",
		"Random nine letter words starting with any of the following : RE, BE, DE, UN, FOR, PRE, OUT, ANTI, OVER, POST, INTER.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random nine letter words ending with any of the following : ERs, EDs, ISs, ICs, STs, LYs, TYs, CYs, SHs, OUTs, INGs, IZEs, ISEs, OIDs, WEARs, WAREs, LIKEs.\n\nNote : leaves out anagrams not conforming to this criteria!",
		"Random nine letter words containing no esses",
		"Random nine letter words containing atleast one power tile (K J Q X Z)",
		//6 letter specific
		"Random six letter words containing no esses",
		"Random six letter words containing atleast one power tile (K J Q X Z)",
		"Random six letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//5 letter specific
		"Random five letter words containing no esses",
		"Random five letter words containing atleast one power tile (K J Q X Z)",
		"Random five letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//4 letter specific
		"Random four letter words containing no esses",
		"Random four letter words containing atleast one power tile (K J Q X Z)",
		"Random four letter words containing no front and back hooks.\n\nNote : leaves out anagrams not conforming to this criteria!",
		//bands walls of 1000 words
		"4s 1-1000",
		"4s 1001-2000",
		"4s 2001-3000",
		"4s 3001-4214",
		"",
		"",
		"5s 1-1000",
		"5s 1001-2000",
		"5s 2001-3000",
		"5s 3001-4000",
		"5s 4001-5000",
		"5s 5001-6000",
		"5s 6001-7000",
		"5s 7001-8000",
		"5s 8001-9403",
		"",
		"",
		"",
		"",
		"6s 1-1000",
		"6s 1001-2000",
		"6s 2001-3000",
		"6s 3001-4000",
		"6s 4001-5000",
		"6s 5001-6000",
		"6s 6001-7000",
		"6s 7001-8000",
		"6s 8001-9000",
		"6s 9001-10000",
		"6s 10001-11000",
		"6s 11001-12000",
		"6s 12001-13000",
		"6s 13001-14000",
		"6s 14001-15000",
		"6s 15001-16564",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"7s 1-1000",
		"7s 1001-2000",
		"7s 2001-3000",
		"7s 3001-4000",
		"7s 4001-5000",
		"7s 5001-6000",
		"7s 6001-7000",
		"7s 7001-8000",
		"7s 8001-9000",
		"7s 9001-10000",
		"7s 10001-11000",
		"7s 11001-12000",
		"7s 12001-13000",
		"7s 13001-14000",
		"7s 14001-15000",
		"7s 15001-16000",
		"7s 16001-17000",
		"7s 17001-18000",
		"7s 18001-19000",
		"7s 19001-20000",
		"7s 20001-21000",
		"7s 21001-22000",
		"7s 22001-23000",
		"7s 23001-24000",
		"7s 24001-25257",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"8s 1-1000",
		"8s 1001-2000",
		"8s 2001-3000",
		"8s 3001-4000",
		"8s 4001-5000",
		"8s 5001-6000",
		"8s 6001-7000",
		"8s 7001-8000",
		"8s 8001-9000",
		"8s 9001-10000",
		"8s 10001-11000",
		"8s 11001-12000",
		"8s 12001-13000",
		"8s 13001-14000",
		"8s 14001-15000",
		"8s 15001-16000",
		"8s 16001-17000",
		"8s 17001-18000",
		"8s 18001-19000",
		"8s 19001-20000",
		"8s 20001-21000",
		"8s 21001-22000",
		"8s 22001-23000",
		"8s 23001-24000",
		"8s 24001-25000",
		"8s 25001-26000",
		"8s 26001-27000",
		"8s 27001-28000",
		"8s 28001-29000",
		"8s 29001-30000",
		"8s 30001-31475",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"9s 1-1000",
		"9s 1001-2000",
		"9s 2001-3000",
		"9s 3001-4000",
		"9s 4001-5000",
		"9s 5001-6000",
		"9s 6001-7000",
		"9s 7001-8000",
		"9s 8001-9000",
		"9s 9001-10000",
		"9s 10001-11000",
		"9s 11001-12000",
		"9s 12001-13000",
		"9s 13001-14000",
		"9s 14001-15000",
		"9s 15001-16000",
		"9s 16001-17000",
		"9s 17001-18000",
		"9s 18001-19000",
		"9s 19001-20000",
		"9s 20001-21000",
		"9s 21001-22000",
		"9s 22001-23000",
		"9s 23001-24000",
		"9s 24001-25000",
		"9s 25001-26000",
		"9s 26001-27000",
		"9s 27001-28000",
		"9s 28001-29000",
		"9s 29001-30000",
		"9s 30001-30843",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"Random two letter words",
		"Twos added in 2019",
		"Threes added in 2019",
		"Fours added in 2019",
		"Fives added in 2019",
		"Sixes added in 2019",
		"Sevens added in 2019",
		"Eights added in 2019",
		"Nines added in 2019",
		"All new words added in 2019",

	};



	int currentLoading = -1;

	/// <summary>
	/// Scene the LoadLevel overloads aim at: "Main", or "Landing Page" while a cardbox is being
	/// created.
	/// </summary>
	string targetRoom = "";
	/// <summary>
	/// Parallel seven-entry arrays. OnGUI draws loadLetters[loadWordIndex] on the tile and
	/// loadScores[loadWordIndex] in its corner, so loadWordIndex must be 0-6 whenever loadAlpha is
	/// above zero.
	/// </summary>
	string[] loadLetters = new string[] { "L", "O", "A", "D", "I", "N", "G"};
	int[] loadScores = new int[] { 1, 1, 1, 2, 1, 1, 2 };
	int loadWordIndex = -1;

	int poolIndex = -1;

	int deleteSetting = 1;

	bool evenLoad = true;

	float wordHangtimeSetting = 1.0f;
	float loadTimer = 0.05f;

	/// <summary>
	/// Set by SetRecoverySaveName and consumed once by GetRecoveryName.
	/// </summary>
	string recoveryName = "";

	string customNameTemp = "";

	int customQuizNumQns = 100;
	bool incAllSetting = true;


	/// <summary>
	/// Static, so every Saver instance shares them. Components are red, green, blue and alpha in
	/// the 0-1 range.
	/// </summary>
	public static Color CSWColor = new Color (0, 0.21568628f, 0, 1);
	public static Color TWLColor = new Color(0.19215687f, 0.3019608f, 0.5058824f, 1);

	/// <summary>
	/// Public fields, so values set in the Unity inspector replace these defaults.
	/// </summary>
	public int hints = 100;
	public int skips = 20;

	/// <summary>
	/// Each product has a default price and a string that starts as the literal text "null", not a
	/// null reference, so a null check does not treat it as unset.
	/// </summary>
	float purchaseValue = 1.99f;
	string purchaseString = "null";

	float purchaseValueCbox = 1.49f;
	string purchaseStringCbox = "null";

	float purchaseValueBund = 3.48f;
	string purchaseStringBund = "null";

	Vector3 colorChangeSpeed = Vector3.zero;
	int colorChangeResetSteps = 20;
	int colorChangeSteps = 20;

	/// <summary>
	/// -1 means no quick-play title is shown. Any other value indexes all four title and subtitle
	/// tables, so it must stay below 214.
	/// </summary>
	int quickPlayDisplayed = -1;

	/// <summary>
	/// Defaults to 7, and RandomSpecs resets it to 7.
	/// </summary>
	int wordLength = 7;
	

	/// <summary>
	/// Stays -1 until LoadLevel(int) records a code on its non-custom path.
	/// </summary>
	int wordListCode = -1;
	string tempsavedname = "";
	int zoroark = -1;

	/// <summary>
	/// -1 means no cardbox is active. Any other value indexes cardboxes, and OnGUI reads quizName
	/// from that entry.
	/// </summary>
	int activeCardbox = -1;
	int autosaveSetting = 25;

	/// <summary>
	/// SaveAll asks the Overseer to autosave only when this is 0.
	/// </summary>
	int adsEnabled = 1;

	/// <summary>
	/// Equals the length of each of the four list tables.
	/// </summary>
	int numListCodes = 214;

	int saveVersion = 5;

	/// <summary>
	/// Only stores the name; LoadLevel(string) also overwrites tempsavedname.
	/// </summary>
	public void SetTempSaveName(string saveName)
	{

		tempsavedname = saveName;
	}

	public void SetRecoverySaveName(string saveName)
	{
		recoveryName = saveName;
	}

	/// <summary>
	/// Read-and-clear: after SetRecoverySaveName("a"), the first call returns "a" and later calls
	/// return "" until a new name is set.
	/// </summary>
	public string GetRecoveryName()
	{
		string tempstring = recoveryName;
		recoveryName = "";
		return tempstring;
	}

	/// <summary>
	/// activeCardbox is set first because the next line indexes cardboxes with it. The timestamp
	/// goes on cardboxes[cbind], not on cb, so both arguments must refer to the same entry. The
	/// dictionary is switched before the load, so the load runs with the cardbox's own dictionary
	/// already set.
	/// </summary>
	public void LoadLevel(Cardbox cb, int cbind)
	{
		activeCardbox = cbind;
		cardboxes [activeCardbox].timestamp = GetTimeStamp ();

		// SetDictionary is only called when the dictionary actually changes.
		if(dictionary != cb.dictionary)
		{
			SetDictionary (cb.dictionary);
		}

		// Type 0 loads a built-in list by its code; any other type loads a custom quiz by its
		// quizName.
		if(cb.type == 0)
		{
			LoadLevel (cb.wordlistIndex);
		} else
		{
			LoadCustomController (cb.quizName);
		}


	}

	public int GetActiveCardbox()
	{
		return activeCardbox;
	}

	/// <summary>
	/// Points at the last cardbox: with 3 entries it sets 2. With an empty list it sets -1, which
	/// OnGUI treats as no active cardbox.
	/// </summary>
	public void SetActiveCardbox()
	{
		activeCardbox = cardboxes.Count-1;
	}

	public void SetActiveCardbox(int ind)
	{
		activeCardbox = ind;
	}

	/// <summary>
	/// Resumes a saved game: it clears the timed flag, stores the name, targets Main with
	/// filterLoad off and uses a 0.1 delay. Unlike the other overloads, it does not call InitBank.
	/// </summary>
	public void LoadLevel(string savename)
	{
		timed = false;
		tempsavedname = savename;
		targetRoom = "Main";
		filterLoad = false;
		quickLoadTimer = 0.1f;
		loading = true;
	}

	/// <summary>
	/// Loads a built-in list by code unless a custom cardbox quiz is pending. The pending quiz is
	/// cleared after use, so the next call loads its code normally.
	/// </summary>
	public void LoadLevel(int code){

		if(cardboxCustomLoadLevel.Length > 0)
		{
			LoadCustomController (cardboxCustomLoadLevel);
			cardboxCustomLoadLevel = "";
		} else
		{
			wordListCode = code;
			InitBank(code);

			// Either cardbox-creation flag sends the load to the Landing Page instead of the game
			// scene.
			if(cardboxPlusCreation || cardboxBankCreation)
			{
				targetRoom = "Landing Page";
			} else
			{
				targetRoom = "Main";
			}

			loading = true;
			// A 2.0 delay, against 0.1 in the other overloads that set a delay.
			quickLoadTimer = 2.0f;
			filterLoad = false;
		}
	}

	/// <summary>
	/// Builds the bank with InitBank() and no code. This is the only overload that sets filterLoad
	/// to true.
	/// </summary>
	public void LoadLevel()
	{
		if(cardboxPlusCreation || cardboxBankCreation)
		{
			targetRoom = "Landing Page";
		} else
		{
			targetRoom = "Main";
		}

		InitBank();

		loading = true;

		quickLoadTimer = 0.1f;
		filterLoad = true;
	}

	/// <summary>
	/// Resets wordLength to 7 and nothing else.
	/// </summary>
	public void RandomSpecs()
	{
		wordLength = 7;
	}

	/// <summary>
	/// Unity calls this with true on pause and false on resume. Only a pause creates or overwrites
	/// the lock file, with one line of text. LOCK_FILE is appended directly to persistentDataPath,
	/// so it must carry its own leading separator.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			StreamWriter writer = File.CreateText (Application.persistentDataPath + LOCK_FILE);
			writer.WriteLine ("LockFile");
			writer.Close ();
		}
	}

	/// <summary>
	/// Order: the Overseer autosave (only when adsEnabled is 0), then the main file, quizzes,
	/// customs, cardbox and cardboxes-plus stores.
	/// </summary>
	public void SaveAll()
	{
		if (adsEnabled == 0) {
			// Looked up by name on every call, and skipped when no object named "Overseer" exists
			// in the scene.
			GameObject ovObj = GameObject.Find ("Overseer");
			if (ovObj != null) {
				ovObj.GetComponent<Overseer> ().AutoSave ();
			}
		}
		SaveMainFile ();
		SaveQuizzes ();
		SaveCustoms ();
		SaveCardbox ();
		SaveCardboxesPlus (true);
	}

	/// <summary>
	/// True only when loadAlpha is zero or below; any positive alpha means the loading overlay is
	/// up.
	/// </summary>
	public bool MainActive()
	{
		if (loadAlpha > 0.0f) {
			return false;
		} else
		{
			return true;
		}
	}

	/// <summary>
	/// Runs on every GUI event but draws nothing unless loadAlpha is above zero. The overlay is a
	/// full-screen blackout, a tile, an optional title and subtitle, and the tile's letter and
	/// score.
	/// </summary>
	void OnGUI()
	{
		if (loadAlpha > 0)
		{
			// A depth of -1 draws in front of GUI drawn at higher depths. The GUI.color alpha
			// tints every draw below by loadAlpha.
			GUI.depth = -1;
			GUI.color = new Color(1, 1, 1, loadAlpha);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackout);
			GUI.DrawTexture (new Rect (loadTileX, loadTileY, loadTileW, loadTileW), tileBG);


			// With quick play set, an active cardbox's name takes priority over the list title.
			// Without quick play, a cardbox name still shows. With neither set, only the tile is
			// drawn.
			if(quickPlayDisplayed > -1)
			{
				if(activeCardbox > -1)
				{
					GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.2f), cardboxes[activeCardbox].quizName, quickplayTitleStyle);
					GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.2f), cardboxMessage, quickplaySubtitleStyle);
				} else {

					// Any dictionary other than DICT_CSW2015 reads the TWL tables at the same
					// index.
					if (dictionary == DICT_CSW2015) {

						GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.2f), wordListStrings [quickPlayDisplayed], quickplayTitleStyle);
						GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.2f), wordListTooltips [quickPlayDisplayed], quickplaySubtitleStyle);
					} else {
						GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.2f), wordListStringsTWL [quickPlayDisplayed], quickplayTitleStyle);
						GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.2f), wordListTooltipsTWL [quickPlayDisplayed], quickplaySubtitleStyle);
					}
					}
			} else if(activeCardbox > -1)
			{
				GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.2f), cardboxes[activeCardbox].quizName, quickplayTitleStyle);
				GUI.Label (new Rect (Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.2f), cardboxMessage, quickplaySubtitleStyle);

			}

			// The letter fills the whole tile rect.
			GUI.Label (new Rect (loadTileX, loadTileY, loadTileW, loadTileW), loadLetters[loadWordIndex], tileLetterStyle);

			// The score sits in the tile's lower-right corner: with loadTileW 100, the rect starts
			// 80 right and 75 down and is 20 wide by 25 high.
			GUI.Label(new Rect(loadTileX + (loadTileW * 0.8f), loadTileY + (loadTileW * 0.75f), (loadTileW * 0.2f), loadTileW * 0.25f), loadScores[loadWordIndex].ToString(), tileNumberStyle);
		}
	}
}
