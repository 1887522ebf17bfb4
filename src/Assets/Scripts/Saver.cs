using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System;

public partial class Saver : MonoBehaviour {
	public bool killAdsOverride = false;
	#region Process
	// Process - loads/saves occuring in parallel to letting user touch screen

	int processStep = 0; // Current step, usually limited to 200 steps, or about 1.5 frames worth of work
	int processSubstep = 0; // Substeps that run within steps
	int processPhase = 0; // Overall phases of process
	int processSubphase = 0; // Substeps that take place within phases

	// List of running processes
	public const int PROCESS_LOADALL = 0;
	public const int PROCESS_LOADCARDBOXPLUS = 1;
	public const int PROCESS_PREPAREPOOLSCBOXPLUSBANK = 2;
	public const int PROCESS_PREPAREPOOLSCBOXPLUSCREA = 3;
	public const int PROCESS_MAINMENU_CBOX_ADD = 4;
	public const int PROCESS_MAINMENU_CBOX_REMOVE = 5;
	public const int PROCESS_MAINMENU_CBOX_DEMOTE = 6;
	public const int PROCESS_MAINMENU_CBOX_PROMOTE = 7;
	public const int PROCESS_MAINMENU_CBOX_SKED = 8;

	//Cardbox+ correlates
	int processCount = 0; // Number of items in a cbox+ file
	StreamReader processStreamReader; // Reads cbox+ files
	CardboxPlus processCboxPlus; // Cbox+ own
	int processTimeDiff; // Difference in time from when stopped to when started one
	WordBank processBank; // General holder for wordbanks

	List<WordBank> processBankList; // list of banks for prepation of progress
	int processMinIndex; // to hold indices of bank list
	int processMaxIndex;

	public MainMenu mmLink; // Link to Main Menu - used to send updates
	#endregion

	// Screen and game-side data
	public const float STANDARD_SCREEN_WIDTH = 358;
	public const float STANDARD_SCREEN_HEIGHT = 636;

	/// <summary>
	/// Every file constant starts with "/" because it is appended straight to
	/// Application.persistentDataPath or a given path with no separator.
	/// </summary>
	public const string LOCK_FILE = "/anagram_quizzer_lockfile.txt";

	// Some filepath constants, to keep track of saves
	public const string MAIN_SAVE_FILE = "/anagram_quizzer_main_save.txt";
	public const string KILL_ADS_FILE = "/anagram_quizzer_kill_ads.txt";

	public const string CUSTOM_QUIZ_FILE = "/anagram_quizzer_customquiz_";
	public const string CUSTOM_QUIZ_FILES = "/anagram_quizzer_custom_saves.txt";

	public const string SAVED_QUIZ_FILE = "/anagram_quizzer_savedquiz_";
	public const string SAVED_QUIZ_FILES = "/anagram_quizzer_saved_quizzes.txt";

	public const string CARDBOX_QUIZ_FILE = "/anagram_quizzer_cardbox_";
	public const string CARDBOX_QUIZ_FILES = "/anagram_quizzer_cardboxquizzes.txt";
	public const string CARDBOX_QUIZ_FILES_OLD = "/anagram_quizzer_cardbox_quizzes.txt";

	//_cardboxplusname_qnfront_qnback and so on - append to main name
	public const string CARDBOX_PLUS_FILE = "/anagram_quizzer_cardboxplus_";
	public const string CARDBOX_PLUS_FILE_OLD = "/anagram_quizzer_cardbox_plus_"; // prepend to quiz name

	// For renaming and deleting
	public const string CARDBOX_PLUS_FILES_OLD = "/anagram_quizzer_cardbox_plus_files.txt";
	public const string CARDBOX_PLUS_FILES = "/anagram_quizzer_cardboxplusfiles.txt";

	#region METADATA
	// Constants - general constants of use about the different list dictionaries, to improve readability
	public const int DICT_CSW2015 = 0;
	public const int DICT_TWL2016 = 1;
	public const int DICT_CSW2019 = 2;
	public const int DICT_TWL2019 = 3;
	#endregion

	public Texture2D messageBox;

	bool cardboxPlusCreation = false;

	Purchaser store;
	int storeStatus;
	Color currentBGColor, targetBGColor;
	bool colorChanging = false;

	bool skipSaveCheck = false; // overwrite quiet save check
	int colorUsage = 0;
	#region CUSTOMS
	Color customBGColor, customTileColor, customTileFontColor, customFontColor;

	// Timed mode
	public bool timed = false;
	public float totalTime = 1000;
	public float timeIncrement = 0;
	public float timePenaltyHint = 1;
	public float timePenaltySkip = 10;
	public float timePerWord = 0;

	// Filters - to be saved!
	bool ignoreAdd = false;
	int dictionary = 0; // By this I mean, which CSW19, TWL19 level they are drawing from. Use constants.
	bool displayEmptyPrompt = false;
	bool variableLength = false;
	List<QuizFilterController> filters;
	WordBank filterWordBank;
	#endregion

	// Custom save file names
	List<string> customSaveFiles;
	List<string> savedQuizzes;
	List<string> savedQuizTimestamps;
	List<Cardbox> cardboxes;
	List<CardboxPlus> cardboxesPlus;

	// Cardbox Plus Building things
	bool cardboxBankCreation = false; // allow creation of cardbox banks
	List<string> bankCreationList; // set of banks created in order to prevent duplications

	float quickLoadTimer = 0;

	int cboxEnabled = 0;

	#region LISTOF WORDBANKS
	// Constants - a list of the different word banks, preventing duplicate loadings of banks, and better organizing them
	// Word list variables
	public const int ORDER_RANDOM = 0;
	public const int ORDER_PROB = 1;
	public const int ORDER_PLAY = 2;
	public const int ORDER_ALPHA = 3;

	// Constants for list codes, having to do with creating runs of quizzes
	public const int QUICKPLAY = 0;
	public const int SEVENS_EVEN = 1;
	public const int SEVENS_RANDOM = 2;
	public const int EIGHTS_EVEN = 3;
	public const int EIGHTS_RANDOM = 4;
	public const int NINES_EVEN = 5;
	public const int NINES_RANDOM = 6;
	public const int SIXES_EVEN = 7;
	public const int SIXES_RANDOM = 8;
	public const int FIVES_EVEN = 9;
	public const int FIVES_RANDOM = 10;
	public const int FOURS_EVEN = 11;
	public const int FOURS_RANDOM = 12;
	public const int THREES = 13;
	public const int SEVENS_ANAG_1 = 14;
	public const int SEVENS_ANAG_2 = 15;
	public const int SEVENS_ANAG_MULTI = 16;
	public const int SEVENS_STARTSWITH = 17;
	public const int SEVENS_ENDSWITH = 18;
	public const int SEVENS_ESSLESS = 19;
	public const int SEVENS_KJQXZ = 20;
	public const int EIGHTS_ANAG_1 = 21;
	public const int EIGHTS_ANAG_2 = 22;
	public const int EIGHTS_ANAG_MULTI = 23;
	public const int EIGHTS_STARTSWITH = 24;
	public const int EIGHTS_ENDSWITH = 25;
	public const int EIGHTS_ESSLESS = 26;
	public const int EIGHTS_KJQXZ = 27;
	public const int NINES_ANAG_1 = 28;
	public const int NINES_ANAG_2 = 29;
	public const int NINES_ANAG_MULTI = 30;
	public const int NINES_STARTSWITH = 31;
	public const int NINES_ENDSWITH = 32;
	public const int NINES_ESSLESS = 33;
	public const int NINES_KJQXZ = 34;
	public const int SIXES_ESSLESS = 35;
	public const int SIXES_KJQXZ = 36;
	public const int SIXES_BLOCKERS = 37;
	public const int FIVES_ESSLESS = 38;
	public const int FIVES_KJQXZ = 39;
	public const int FIVES_BLOCKERS = 40;
	public const int FOURS_ESSLESS = 41;
	public const int FOURS_KJQXZ = 42;
	public const int FOURS_BLOCKERS = 43;
	public const int FOURS_1000 = 44;
	public const int FOURS_2000 = 45;
	public const int FOURS_3000 = 46;
	public const int FOURS_4000 = 47;
	public const int FOURS_5000 = 48;
	public const int FOURS_5625 = 49;
	public const int FIVES_1000 = 50;
	public const int FIVES_2000 = 51;
	public const int FIVES_3000 = 52;
	public const int FIVES_4000 = 53;
	public const int FIVES_5000 = 54;
	public const int FIVES_6000 = 55;
	public const int FIVES_7000 = 56;
	public const int FIVES_8000 = 57;
	public const int FIVES_9000 = 58;
	public const int FIVES_10000 = 59;
	public const int FIVES_11000 = 60;
	public const int FIVES_12000 = 61;
	public const int FIVES_12917 = 62;
	public const int SIXES_1000 = 63;
	public const int SIXES_2000 = 64;
	public const int SIXES_3000 = 65;
	public const int SIXES_4000 = 66;
	public const int SIXES_5000 = 67;
	public const int SIXES_6000 = 68;
	public const int SIXES_7000 = 69;
	public const int SIXES_8000 = 70;
	public const int SIXES_9000 = 71;
	public const int SIXES_10000 = 72;
	public const int SIXES_11000 = 73;
	public const int SIXES_12000 = 74;
	public const int SIXES_13000 = 75;
	public const int SIXES_14000 = 76;
	public const int SIXES_15000 = 77;
	public const int SIXES_16000 = 78;
	public const int SIXES_17000 = 79;
	public const int SIXES_18000 = 80;
	public const int SIXES_19000 = 81;
	public const int SIXES_20000 = 82;
	public const int SIXES_21000 = 83;
	public const int SIXES_22000 = 84;
	public const int SIXES_22938 = 85;
	public const int SEVENS_1000 = 86;
	public const int SEVENS_2000 = 87;
	public const int SEVENS_3000 = 88;
	public const int SEVENS_4000 = 89;
	public const int SEVENS_5000 = 90;
	public const int SEVENS_6000 = 91;
	public const int SEVENS_7000 = 92;
	public const int SEVENS_8000 = 93;
	public const int SEVENS_9000 = 94;
	public const int SEVENS_10000 = 95;
	public const int SEVENS_11000 = 96;
	public const int SEVENS_12000 = 97;
	public const int SEVENS_13000 = 98;
	public const int SEVENS_14000 = 99;
	public const int SEVENS_15000 = 100;
	public const int SEVENS_16000 = 101;
	public const int SEVENS_17000 = 102;
	public const int SEVENS_18000 = 103;
	public const int SEVENS_19000 = 104;
	public const int SEVENS_20000 = 105;
	public const int SEVENS_21000 = 106;
	public const int SEVENS_22000 = 107;
	public const int SEVENS_23000 = 108;
	public const int SEVENS_24000 = 109;
	public const int SEVENS_25000 = 110;
	public const int SEVENS_26000 = 111;
	public const int SEVENS_27000 = 112;
	public const int SEVENS_28000 = 113;
	public const int SEVENS_29000 = 114;
	public const int SEVENS_30000 = 115;
	public const int SEVENS_31000 = 116;
	public const int SEVENS_32000 = 117;
	public const int SEVENS_33000 = 118;
	public const int SEVENS_34171 = 119;
	public const int EIGHTS_1000 = 120;
	public const int EIGHTS_2000 = 121;
	public const int EIGHTS_3000 = 122;
	public const int EIGHTS_4000 = 123;
	public const int EIGHTS_5000 = 124;
	public const int EIGHTS_6000 = 125;
	public const int EIGHTS_7000 = 126;
	public const int EIGHTS_8000 = 127;
	public const int EIGHTS_9000 = 128;
	public const int EIGHTS_10000 = 129;
	public const int EIGHTS_11000 = 130;
	public const int EIGHTS_12000 = 131;
	public const int EIGHTS_13000 = 132;
	public const int EIGHTS_14000 = 133;
	public const int EIGHTS_15000 = 134;
	public const int EIGHTS_16000 = 135;
	public const int EIGHTS_17000 = 136;
	public const int EIGHTS_18000 = 137;
	public const int EIGHTS_19000 = 138;
	public const int EIGHTS_20000 = 139;
	public const int EIGHTS_21000 = 140;
	public const int EIGHTS_22000 = 141;
	public const int EIGHTS_23000 = 142;
	public const int EIGHTS_24000 = 143;
	public const int EIGHTS_25000 = 144;
	public const int EIGHTS_26000 = 145;
	public const int EIGHTS_27000 = 146;
	public const int EIGHTS_28000 = 147;
	public const int EIGHTS_29000 = 148;
	public const int EIGHTS_30000 = 149;
	public const int EIGHTS_31000 = 150;
	public const int EIGHTS_32000 = 151;
	public const int EIGHTS_33000 = 152;
	public const int EIGHTS_34000 = 153;
	public const int EIGHTS_35000 = 154;
	public const int EIGHTS_36000 = 155;
	public const int EIGHTS_37000 = 156;
	public const int EIGHTS_38000 = 157;
	public const int EIGHTS_39000 = 158;
	public const int EIGHTS_40000 = 159;
	public const int EIGHTS_41000 = 160;
	public const int EIGHTS_41883 = 161;
	public const int NINES_1000 = 162;
	public const int NINES_2000 = 163;
	public const int NINES_3000 = 164;
	public const int NINES_4000 = 165;
	public const int NINES_5000 = 166;
	public const int NINES_6000 = 167;
	public const int NINES_7000 = 168;
	public const int NINES_8000 = 169;
	public const int NINES_9000 = 170;
	public const int NINES_10000 = 171;
	public const int NINES_11000 = 172;
	public const int NINES_12000 = 173;
	public const int NINES_13000 = 174;
	public const int NINES_14000 = 175;
	public const int NINES_15000 = 176;
	public const int NINES_16000 = 177;
	public const int NINES_17000 = 178;
	public const int NINES_18000 = 179;
	public const int NINES_19000 = 180;
	public const int NINES_20000 = 181;
	public const int NINES_21000 = 182;
	public const int NINES_22000 = 183;
	public const int NINES_23000 = 184;
	public const int NINES_24000 = 185;
	public const int NINES_25000 = 186;
	public const int NINES_26000 = 187;
	public const int NINES_27000 = 188;
	public const int NINES_28000 = 189;
	public const int NINES_29000 = 190;
	public const int NINES_30000 = 191;
	public const int NINES_31000 = 192;
	public const int NINES_32000 = 193;
	public const int NINES_33000 = 194;
	public const int NINES_34000 = 195;
	public const int NINES_35000 = 196;
	public const int NINES_36000 = 197;
	public const int NINES_37000 = 198;
	public const int NINES_38000 = 199;
	public const int NINES_39000 = 200;
	public const int NINES_40000 = 201;
	public const int NINES_41000 = 202;
	public const int NINES_42294 = 203;
	public const int TWOS = 204;
	public const int NEW_2019_2s = 205;
	public const int NEW_2019_3s = 206;
	public const int NEW_2019_4s = 207;
	public const int NEW_2019_5s = 208;
	public const int NEW_2019_6s = 209;
	public const int NEW_2019_7s = 210;
	public const int NEW_2019_8s = 211;
	public const int NEW_2019_9s = 212;
	public const int NEW_2019_All = 213;
	#endregion

	// Actual array of all word lists
	public TextAsset[] wordLists;
	public TextAsset[] csw19UpdateFiles;
	public TextAsset[] twl19UpdateFiles;

	#region WORDBANKS
	// Wordbanks
	WordBank[] wordBanks; // Is actual banks
	int[] wordBankStatus; // Tells whether banks are: (0) Not loaded, (1) Loaded with file, (2) File was modified and load to be canceled

	TextAsset[] arrangedLists;
	TextAsset[] arrangedListsTWL;
	#endregion

	bool checkBanks;

	#region LOADING
	// Loading - for graphics
	bool loading = false;
	float loadAlpha;
	float loadWordTimer;
	float loadTileX, loadTileY, loadTileW; // Coords and width of loading tile
	Texture2D blackout;
	#endregion

	#region TILEVARIABLES
	// Tile stuff
	public Texture2D tileBG; // Background for most tiles (has black border)
	public Texture2D tileBGWhite; // Background for special tiles (for found+team over word, for colored tiles)
	public GUIStyle tileLetterStyle, tileNumberStyle, quickplayTitleStyle, quickplaySubtitleStyle; // Gui styles, to customize letter canvases
	#endregion

	#region STUPID ACTUAL SELF DICTIONARY SAVE
	// General task-handling vars below
	List<string> pooledAlphas;
	List<string> pooledWords;
	List<string> pooledBacks;
	List<string> pooledFronts;
	List<string> pooledUniques;
	List<int> pooledCounts;
	List<int> pooledPlays;
	List<int> pooledProbs;
	List<string> pooledInnerBacks;
	List<string> pooledInnerFronts;
	List<QuestionHolder> pooledQuestions;
	#endregion

	// Main file settings
	int sizeSetting;
	int questionOrderSetting;
	int tileSizeSetting;
	int tileDragSetting;
	int screenRotateSetting;
	public const int TILESIZE_SMALL = 0;
	public const int TILESIZE_BIG = 1;

	// Application variables
	bool filterLoad; // Mainly just for testing
	bool smoothTransit;

	// Screen size applications
	float playtime;
	bool playtiming = false;

	float SCREEN_WIDTH, SCREEN_HEIGHT, SCREEN_OFFSET;

	bool cardboxPlusQuizActive = false; // Indicator of whether or not we are in an actual quiz created via cbox+
	CardboxPlus cardboxPlusActive;
	CardboxPlus cboxplus; // The individual cbox+ to work on
	List<CardboxQuestion> allQns; // This variable holds all cbox+ questions

	List<CardboxQuestion>[] tieredQns; // Array to hold all categorized qns
	int[] qnCounts; // Counts of each tiered quiz - as in, amount of newly loaded questions

	#region Storage Permissions
	// Required constant
	const string STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
	#endregion

	void Awake() { // Run when program loads
		// Only one Saver survives scene loads. A later copy finds two tagged objects and destroys
		// itself before reaching DontDestroyOnLoad, so the first instance keeps its state. The
		// GameObject needs the "Saver" tag for this count to see it.
		if(GameObject.FindGameObjectsWithTag("Saver").Length > 1) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this); // Starts game in main screen
	}

    void Start() {

		// We are going to try to streamline, for example, 16:9 ratio screens (they're all the same, right?)
		if (Mathf.Abs(((float)Screen.width) / ((float)Screen.height) - 16f / 9f) < 0.01f) {
			SCREEN_HEIGHT = Screen.height;
			SCREEN_WIDTH = Screen.width;
			SCREEN_OFFSET = 0;
		}
		else { // Different ratio of screen, we must normalize
			SCREEN_HEIGHT = Screen.height;
			// The play area is a 9:16 column centred horizontally. A 1440x2048 screen gives width
			// 1152 and offset 144. A 1080x2400 screen computes 1350, which exceeds the screen, so
			// it is clamped to 1080 with no offset.
			SCREEN_WIDTH = Screen.height * 9f / 16f;
			SCREEN_OFFSET = Screen.width / 2f - SCREEN_WIDTH / 2f;
			if (SCREEN_WIDTH > Screen.width) {
				SCREEN_WIDTH = Screen.width;
				SCREEN_OFFSET = 0;
			}
		}

		// First, set up color stuff
		currentBGColor = CSWColor;
		customBGColor = currentBGColor;
		customTileColor = Color.white;
		customFontColor = Color.white;
		customTileFontColor = Color.black;
		Camera.main.backgroundColor = currentBGColor;

		// Timed mode - essentially default
		totalTime = 1000;
		timeIncrement = 0f;
		timePenaltyHint = 1;
		timePenaltySkip = 10;
		timePerWord = 0f;


		tileSizeSetting = TILESIZE_BIG; // Default - now, regardless of tile size setting, data input pipe is set to big tiles. Arrow images are not good, though
		
		// Default dictionary - CSW15V2
		dictionary = DICT_CSW2015;

		blackout = MethodLib.GenerateBlackout();

		// Initialize word bank status array - which wordbanks are loaded!
		wordBankStatus = new int[numListCodes];
		wordBanks = new WordBank[numListCodes];
		arrangedLists = new TextAsset[numListCodes];
		arrangedListsTWL = new TextAsset[numListCodes];

		// Begin word list arrangements
		for(int i = 0; i < wordBanks.Length; i++) {
			arrangedLists[i] = null;
			wordBanks[i] = null;
		}


		// Loops through all of the word lists, arranging them by name into their accompanying dictionaries
		string tempWordListName;
		int tempWordListIndex;
		TextAsset[] dictionaryCorrelate = null;
		for(int i = 0; i < wordLists.Length; i++) {
			tempWordListName = wordLists[i].name.Replace(".txt", "");
			// The lowercase "twl" test runs first and is case-sensitive, so "TWL19" names fall
			// through to their own branch. The prefix is removed so the length checks below match
			// the same names as the CSW lists.
			if(tempWordListName.Contains("twl")) {
				tempWordListName = tempWordListName.Replace("twl", "");
				dictionaryCorrelate = arrangedListsTWL;
			}
			else if(tempWordListName.Contains("CSW19")) {
				// This is somewhat confusing. Apparently, forcing default access to scriptable object
				// may fail. Setting it to a specific value may also cause errors. Therefore,
				// we have to access the name normally & stringly... parse.
				tempWordListName = tempWordListName.Substring(6, 1);
				// The single character at index 6 picks the slot. '0' is the all-lengths list, and
				// a digit d goes to NEW_2019_2s + (d - '2'), so '2' lands on NEW_2019_2s and '9'
				// on NEW_2019_9s.
				if (tempWordListName[0] == '0') { // all, this will bypass the if that catches twl listsname
					arrangedLists[NEW_2019_All] = wordLists[i];
				}
				else {
					arrangedLists[NEW_2019_2s + tempWordListName[0] - '2'] = wordLists[i];
				}
				Debug.Log("CSW19 : " + wordLists[i].name);
				// The 2019 lists are already stored, so dictionaryCorrelate is cleared to skip the
				// length matching below.
				dictionaryCorrelate = null;
			}
			else if(tempWordListName.Contains("TWL19")) {
				tempWordListName = tempWordListName.Substring(6, 1);
				if (tempWordListName[0] == '0') { // all, this will bypass the if that catches twl listsname
					arrangedListsTWL[NEW_2019_All] = wordLists[i];
				}
				else {
					arrangedListsTWL[NEW_2019_2s + tempWordListName[0] - '2'] = wordLists[i];
				}
				Debug.Log("TWL19 : " + wordLists[i].name);
				dictionaryCorrelate = null;
			}
			else {
				dictionaryCorrelate = arrangedLists;
			}

			if(dictionaryCorrelate != null) {
				if(tempWordListName.Contains("sevens")) {
					tempWordListName = tempWordListName.Replace("sevens_", "");
					// The file name's number is the bin's upper bound. "sevens_3000" gives
					// 3000/1000-1 = 2, so it lands on SEVENS_1000+2 = SEVENS_3000. The last,
					// smaller bin "sevens_34171" gives 33, which lands on SEVENS_34171. The same
					// rule serves every length below.
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[SEVENS_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("eights")) {
					tempWordListName = tempWordListName.Replace("eights_", "");
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[EIGHTS_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("nines")) {
					tempWordListName = tempWordListName.Replace("nines_", "");
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[NINES_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("sixes")) {
					tempWordListName = tempWordListName.Replace("sixes_", "");
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[SIXES_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("fives")) {
					tempWordListName = tempWordListName.Replace("fives_", "");
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[FIVES_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("fours")) {
					tempWordListName = tempWordListName.Replace("fours_", "");
					tempWordListIndex = int.Parse(tempWordListName) / 1000 - 1;
					dictionaryCorrelate[FOURS_1000 + tempWordListIndex] = wordLists[i];
				}
				else if(tempWordListName.Contains("threes")) {
					dictionaryCorrelate[THREES] = wordLists[i];
				}
				else if(tempWordListName.Contains("twos")) {
					dictionaryCorrelate[TWOS] = wordLists[i];
				}
			}
		}


		// Get drawing stuff ready for load time
		loadTileW = SCREEN_WIDTH * 0.2f;
		// X is taken from the full Screen.width while the tile width comes from the normalized
		// SCREEN_WIDTH. The tile is therefore placed against the whole screen, not the 9:16
		// column.
		loadTileX = Screen.width * 0.7f;
		loadTileY = Screen.height - loadTileW * 1.5f;

		// Also get GUI styles ready for specifically Android
		float widthRatio = SCREEN_WIDTH / STANDARD_SCREEN_WIDTH;

		// Fonts are scaled only when the width is more than 5% off the 358-wide reference. With
		// SCREEN_WIDTH 1080 the ratio is about 3.02, so a size 20 font becomes 60. The styles are
		// changed in place.
		if(widthRatio <= 0.95f || widthRatio >= 1.05f) {
			// I am assuming that the size references to pixel size, not point size...
			tileLetterStyle.fontSize = Mathf.RoundToInt(tileLetterStyle.fontSize * widthRatio);
			tileNumberStyle.fontSize = Mathf.RoundToInt(tileNumberStyle.fontSize * widthRatio);
			quickplaySubtitleStyle.fontSize = Mathf.RoundToInt(quickplaySubtitleStyle.fontSize * widthRatio);
			quickplayTitleStyle.fontSize = Mathf.RoundToInt(quickplayTitleStyle.fontSize * widthRatio);
			
		}
		
		// The lists start empty rather than null, so lookups made before any load still work.
		customSaveFiles = new List<string>(); // to prevent any null refs with "xyz".Contains, you know
		savedQuizzes = new List<string>();
		savedQuizTimestamps = new List<string>();
		cardboxes = new List<Cardbox>();
		cardboxesPlus = new List<CardboxPlus>();

		// Only the file's existence is checked here; its content is never read.
		if(File.Exists(Application.persistentDataPath + KILL_ADS_FILE)) {
			killAdsOverride = true;
		}

		// The lock file's presence alone sets skipSaveCheck.
		if (File.Exists(Application.persistentDataPath + LOCK_FILE)) {
			skipSaveCheck = true;
		}

		InitiatePurchase();
	}

	public void KillAds() {
		// CreateText replaces any existing file; Start only checks that it exists.
		StreamWriter adKiller = File.CreateText(Application.persistentDataPath + KILL_ADS_FILE);
		adKiller.WriteLine("Yay");
		adKiller.Close();
		killAdsOverride = true;
	}

	public void StartCall() { // Called to immediately begin loading up stuff ASAP when the app opens
		ProcessStartLoadAll();
		playtiming = true;
	}

	#region PROCESS
	/// <summary>
	/// This sets processRunning to -1 (none). Callers must assign their process code after this
	/// call, never before.
	/// </summary>
	public void InitProcesses() {
		processRunning = -1; // No process running
		processSubstep = 0;
		processStep = 0;

		processPhase = 0;
		processSubphase = 0;
	}

	public bool IsPermissionGranted() {
		if (Application.platform != RuntimePlatform.Android) {
			return true;
		}

		return AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION);
	}

	/// <summary>
	/// Off Android, IsPermissionGranted always returns true and the backup runs directly. On
	/// Android a denial does nothing, so no backup is made and nothing is shown.
	/// </summary>
	public void AttemptBackup() {
		if (IsPermissionGranted()) { // just regularly save
			BackUpFiles();
		}
		else { // request permission first, then save soon after
			if (!AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION)) {
				AndroidPermissionsManager.RequestPermission(STORAGE_PERMISSION, new AndroidPermissionCallback(
					grantedPermission =>
					{ // Do stuff
						BackUpFiles();
					},
					deniedPermission =>
					{
						// nothing
					},
					deniedPermissionAndDontAskAgain =>
					{
						// nothing
					}
				));
			}
		}
	}

	/// <summary>
	/// This follows the same permission flow as AttemptBackup, with RestoreFiles in place of
	/// BackUpFiles.
	/// </summary>
	public void AttemptRestore()
    {
		if (IsPermissionGranted()) { // just regularly restore
			RestoreFiles();
		}
		else { // request permission first, then restore soon after
			if (!AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION)) {
				AndroidPermissionsManager.RequestPermission(STORAGE_PERMISSION, new AndroidPermissionCallback(
					grantedPermission =>
					{ // Do stuff
						RestoreFiles();
					},
					deniedPermission =>
					{
						// nothing
					},
					deniedPermissionAndDontAskAgain =>
					{
						// nothing
					}
				));
			}
		}
	}

	#region PROCESS CALLS
	// Call to begin load all process
	public void ProcessStartLoadAll() { // Called early on, both intitial launch, and after loading a fresh file (ie backup)
		// This is the step budget for the process; the overloads below set the same value.
		processMaxSteps = 2000;
		GameObject mainMenuObject = GameObject.Find("Main Menu");

		// At first launch the menu may not exist yet, and the load then runs with no cover screen.
		// PingMM needs an object named "Main Menu" whenever mmLink is still null.
		if (mainMenuObject != null) {
			mmLink = mainMenuObject.GetComponent<MainMenu>();
			mmLink.ProcessStart(PROCESS_LOADALL, "Loading..."); // This sets the cover of the screen
		}

		InitProcesses(); // Resets all process vars
		// This must follow InitProcesses, which would otherwise reset it to -1.
		processRunning = PROCESS_LOADALL; // Indicator for greater process
	}

	// Call to update screen of main menu when process is occurring
	// Pings the main menu with an update, so that text can be shifted on the loading screen
	public void PingMM(string mess) {
		if (mmLink == null) {
			mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>();
		}

		mmLink.ProcessUpdate(mess);
	}

	// BLOCK PROCESS CALLS FROM HERE
	// Loads everything, Cardboxes, Cardbox quizzes, save quizzes, custom quizzes, the main file, etc.

	// This function could be critical! Easy to mess up broken things here, but I think this is fine. It just has to be simple
	public void ProcessCarryOutLoadAll() {
		switch (processPhase) {
			case 0: // Main file, leading to set of primary dictionaries
				PingMM("Loading...\nMain File");
				LoadMainFile();
				processPhase++; // Quick replacement for PassPhase(), to prevent messiness with mah system

				break;

			case 1: // Customs
				PingMM("Loading...\nCustom Quizzes");
				LoadCustoms();
				processPhase++;

				break;

			case 2: // Saved Quizzes
				PingMM("Loading...\nSaved Quizzes");
				LoadQuizzes();
				processPhase++;

				break;

			case 3: // Cardboxes
				PingMM("Loading...\nCardboxes");
				LoadCardbox(); // Might need to be split like ProcessStartCbox+... focus on this later lul.
				processPhase++;

				break;

			case 4: // Cardbox Plusses - should be last
				PingMM("Loading...\nCardbox Plusses");
				LoadCardboxesPlus(false);
				PingProcessFinished();

				break;
		}
	}

	#region Cardbox Plus
	/// <summary>
	/// This overload loads a single cardbox plus. The name list holds only
	/// cardboxesPlus[cind].name, so cind must be a valid index into cardboxesPlus. It starts at
	/// phase 1, skipping the name-file read.
	/// </summary>
	public void ProcessStartLoadCardboxPlus(string path, int cind) { // Index of cardbox+ is known, so it can be limited
		processMaxSteps = 2000;

		if (mmLink == null) {
			mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>();
		}

		mmLink.ProcessStart(PROCESS_LOADCARDBOXPLUS, "Loading...\nCardbox Plusses");

		InitProcesses(); // Resets all process vars
		processRunning = PROCESS_LOADCARDBOXPLUS; // Indicator for process, not PLAY
												  // Set up list of file names on processes -
		processTargetIndex = cind;

		processStringList = new List<string>();
		processStringList.Add(cardboxesPlus[cind].name); // Only need one set of properties for this
		processPhase = 1; // Quick skip down to cboxplus properties
		processSubphase = 0;

		processStep = 0;
		processSubstep = 0;
	}

	public void ProcessStartLoadCardboxPlus(string path) { // Non-members method call, but only for setting up file acceleration, folks...
		processMaxSteps = 2000;

		// Invoke main menu
		if (mmLink == null) {
			mmLink = GameObject.Find("Main Menu").GetComponent<MainMenu>();
		}

		mmLink.ProcessStart(PROCESS_LOADCARDBOXPLUS, "Loading...\nCardbox Plusses");

		/* Simply always reset, don't worry about saving earlier */
		InitProcesses(); // Resets all process vars
		processRunning = PROCESS_LOADCARDBOXPLUS; // Indicator for process, not PLAY

		// Set up list of file names on processes -
		string cboxplussesFiles = path + CARDBOX_PLUS_FILES;
		string cboxplussesFilesOld = path + CARDBOX_PLUS_FILES_OLD;

		// The old list file is renamed only when the new one is absent. If both exist, the old one
		// is left in place.
		if (!File.Exists(cboxplussesFiles) && File.Exists(cboxplussesFilesOld)) { // Rename; they're old cboxplusses
			File.Move(cboxplussesFilesOld, cboxplussesFiles);
		}

		if (File.Exists(cboxplussesFiles)) { // Load the file listing cardbox plus files into the file opener, and from there read ln by ln
			processStreamReader = File.OpenText(cboxplussesFiles);
			// The list file holds a count on its first line, followed by that many names. A
			// missing or non-numeric first line makes int.Parse throw. A file with fewer lines
			// than the count adds null entries.
			int count = int.Parse(processStreamReader.ReadLine());
			processStringList = new List<string>(); // New - list that holds the strings of the cardbox plus names, which is then processed outside and set upon cardbox init

			for (int i = 0; i < count; i++) {
				processStringList.Add(processStreamReader.ReadLine()); // Spew instream line-by-line, where these are simply the names of the cboxplusses 
			}
			// Close reader, start at 0 and count to count
			processStreamReader.Close();
			// The list is cleared after the names are read and before phase 1 rebuilds the cardbox
			// plusses. A reload therefore does not append duplicates to the earlier entries.
			cardboxesPlus = new List<CardboxPlus>(); // Always reset there are duplication issues
													 // Pull up properties for the actual banks, AFTER we've loaded the names of them
			processPhase = 1; // Skip down to cardbox plus phase
			processSubphase = 0;

			processStep = 0;
		}
		else { // Nothing to show, nothing to set up
			// With no list file there is nothing to load, so the process ends at once.
			PingProcessFinished();
		}
	}
	#endregion
	#endregion
	#endregion
}
