/*
 * Runs one anagram quiz from start to end. Start sizes the layout from the screen, then either
 * reloads an autosaved quiz by name or has the Saver build the pooled question list. Each
 * question's alphagram is then laid out as tiles on pairs of linked mats. Every frame, Update runs
 * the clocks, moves on after the hang time, and passes the mouse to the tiles and the four
 * buttons. Trigger carries out the button actions: Enter checks typed words, FinishQuestion marks
 * the cardboxes, and EndQuiz saves them and deletes the autosave. AutoSave and LoadQuiz share one
 * line-by-line file format, so both must keep the same field order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The quiz scene's controller (GameObject "Overseer"): takes the quiz's questions from the
// Saver, shows each alphagram as tiles, checks the words typed in, and marks, saves and ends
// the quiz.
public class Overseer : MonoBehaviour {
    /// <summary>
    /// These strings are both the button labels and the codes Trigger switches on. After the quiz
    /// ends, button 3 shows MENU but still triggers QUIT through btnStr[3].
    /// </summary>
    public const string ENTER = "Enter";
    public const string HINT = "Hint";
    public const string SKIP = "Skip";
    public const string QUIT = "Quit";
    public const string MENU = "Menu";

    //Inspector art
    public Texture2D tileTex;
    public Texture2D tileWhite;
    public Texture2D tileShell;
    public Texture2D tileSelectedTex;
    public Texture2D matLeft;
    public Texture2D matMid;
    public Texture2D matRight;
    public Texture2D buttonTex;
    public Texture2D buttonSelectedTex;
    public Texture2D[] letterTextures;
    public GUIStyle tileLetterStyle;
    public GUIStyle tileNumberStyle;
    public GUIStyle textStyle;
    public GUIStyle buttonStyle;

    Saver saver;
    Color fontColor;

    //Tiles: a rack mat and its partner mat for each row of letters
    List<Tile> tiles = new List<Tile>();
    List<Tilemat> mats = new List<Tilemat>();
    /// <summary>
    /// The tile being dragged, or null when none is. dragOffset keeps the grab point so the tile
    /// does not jump under the finger, and dragPos is where it is drawn.
    /// </summary>
    Tile dragged;
    Vector2 dragOffset;
    Vector2 dragPos;
    TextArea tarea;

    //The quiz
    List<QuestionHolder> questions = new List<QuestionHolder>();
    /// <summary>
    /// current indexes questions. numDone and the other counters include work restored from a save,
    /// so they can exceed the number of questions loaded.
    /// </summary>
    int current;
    int numDone;
    int numRight;
    int wordsFound;
    int wordsTotal;
    int hintsUsed;
    int skipsUsed;
    /// <summary>
    /// Counts entered words since the last autosave; AutoSave resets it to zero.
    /// </summary>
    int wordsSinceSave;
    /// <summary>
    /// Stays empty until the first autosave or a resume. Once set, later autosaves overwrite the
    /// same file, and EndQuiz deletes it.
    /// </summary>
    string saveName = "";

    //The current question
    bool[] found;
    /// <summary>
    /// found runs parallel to the first uniqueCount entries of the question's anagrams.
    /// </summary>
    List<string> hinted = new List<string>();
    List<string> entered = new List<string>();
    List<bool> enteredRight = new List<bool>();
    /// <summary>
    /// These three lists run parallel, and Update removes an entry from all three once its timer
    /// runs out.
    /// </summary>
    List<float> enteredTimers = new List<float>();
    bool questionOver;
    /// <summary>
    /// Counts down the hang time after a question ends, before the next one starts.
    /// </summary>
    float endTimer;
    bool quizOver;

    //Timed mode
    float clock;
    /// <summary>
    /// clock is the time left for the whole quiz and questionClock the time left for the open
    /// question; each is used only when its setting is above zero.
    /// </summary>
    float questionClock;

    //Layout
    float rowH;
    float btnW;
    float btnH;
    float btnY;
    /// <summary>
    /// btnStr and btnX share indexes. btnS is the index of the button currently under a held press,
    /// or -1 for none.
    /// </summary>
    string[] btnStr = new string[] { ENTER, HINT, SKIP, QUIT };
    float[] btnX = new float[4];
    int btnS = -1;

    void Start() {
        saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
        fontColor = saver.GetMainFontColor();
        Camera.main.backgroundColor = saver.GetMainBGColor();

        // Text rows take 3.5% of the screen height, and fonts 70% of that; on a 1920-pixel-high
        // screen, rowH is 67.2 and the font size is 47.
        rowH = Screen.height * 0.035f;
        textStyle.fontSize = Mathf.RoundToInt(rowH * 0.7f);
        textStyle.alignment = TextAnchor.MiddleLeft;
        buttonStyle.fontSize = textStyle.fontSize;
        buttonStyle.alignment = TextAnchor.MiddleCenter;

        btnW = Screen.width * 0.21f;
        btnH = Screen.height * 0.06f;
        btnY = Screen.height * 0.92f;
        for (int i = 0; i < btnX.Length; i++) {
            // Four buttons 21% wide with 3% gaps start at 3%, 27%, 51% and 75% of the width, so
            // the last one ends at 96%.
            btnX[i] = Screen.width * 0.03f + (btnW + Screen.width * 0.03f) * i;
        }

        tarea = new TextArea(0, Screen.width * 0.05f, Screen.height * 0.76f, Screen.width * 0.9f, Screen.height * 0.14f);
        tarea.inputStyle = new GUIStyle(textStyle);
        tarea.inputStyle.alignment = TextAnchor.UpperLeft;
        tarea.fixedHeight = true;

        // A non-empty temp name means a resume. It is cleared first so that entering the scene
        // again starts a new quiz.
        string resumed = saver.GetTempSaveName();
        if (resumed != "") {
            saver.SetTempSaveName("");
            LoadQuiz(resumed);
        }
        else {
            if (saver.IsCardboxPlusQuiz()) {
                saver.PreparePoolsCboxPlusQuiz();
            }
            else {
                saver.PreparePools();
            }
            ReadPools();
            if (saver.timed && saver.totalTime > 0) {
                // totalTime is given per 100 words, so 60 with 250 words gives a 150-second clock.
                clock = saver.totalTime * wordsTotal / 100f;
            }
        }
        StartQuestion();
    }

    //A question is one unique alphagram, its words the next entries of the pooled lists
    void ReadPools() {
        saver.ConstructQuestionList();
        questions = saver.GetPooledQuestions();
        for (int q = 0; q < questions.Count; q++) {
            wordsTotal += questions[q].uniqueCount;
        }
    }

    void StartQuestion() {
        // Moving past the last question ends the quiz, and so does an empty question list on the
        // first call.
        if (current >= questions.Count) {
            EndQuiz();
            return;
        }
        QuestionHolder qn = questions[current];
        // found and hinted are reset for the new question, but the entered words stay so that
        // their hang-time display carries over.
        found = new bool[qn.uniqueCount];
        hinted.Clear();
        questionOver = false;
        if (saver.timed && saver.timePerWord > 0) {
            // Per-question time grows with the word count: 10 seconds per word for 3 words gives
            // 30.
            questionClock = saver.timePerWord * qn.uniqueCount;
        }
        SpawnTiles(qn.alphagram);
    }

    //BIG tiles wrap onto up to three rows, SMALL tiles keep to one row
    void SpawnTiles(string alpha) {
        tiles.Clear();
        mats.Clear();
        float h = Screen.height * 0.1f;
        float w = h * 20f / 30f;
        // Counts how many 10%-height tiles fit across 95% of the width, with at least one per row.
        int perRow = Mathf.Max(1, Mathf.FloorToInt(Screen.width * 0.95f / w));
        int rows = Mathf.CeilToInt(alpha.Length / (float)perRow);
        // Small tiles force every letter into one row. Big tiles needing more than three rows are
        // squeezed into three. In both cases the tile width shrinks to fit, so 25 letters at 7 per
        // row become 3 rows of 9.
        if (saver.GetTileSizeSetting() == Saver.TILESIZE_SMALL || rows > 3) {
            rows = saver.GetTileSizeSetting() == Saver.TILESIZE_SMALL ? 1 : 3;
            perRow = Mathf.CeilToInt(alpha.Length / (float)rows);
            w = Mathf.Min(w, Screen.width * 0.95f / perRow);
        }
        // Each row uses two mats of height 1.5w, and their total height is capped at 33% of the
        // screen.
        if (rows * 2 * w * 1.5f > Screen.height * 0.33f) {
            w = Screen.height * 0.33f / (rows * 2 * 1.5f);
        }
        h = w * 1.5f;

        // Rows stack upward so that they end at 75% of the height, just above the text area at
        // 76%.
        float y = Screen.height * 0.75f - rows * 2 * h;
        for (int r = 0; r < rows; r++) {
            // The last row takes what is left; 10 letters at 4 per row give rows of 4, 4 and 2.
            string part = alpha.Substring(r * perRow, Mathf.Min(perRow, alpha.Length - r * perRow));
            // Each empty partner mat sits above its rack, and the two are linked to each other so
            // that tiles can move between them.
            Tilemat partner = NewMat(part.Length, w, h, y);
            Tilemat rack = NewMat(part.Length, w, h, y + h);
            rack.partnerMat = partner;
            partner.partnerMat = rack;
            partner.SpawnTiles("");
            rack.SpawnTiles(part);
            y += h * 2;
        }
    }

    Tilemat NewMat(int capacity, float w, float h, float y) {
        Tilemat mat = new Tilemat(matLeft, matMid, matRight);
        mat.capacity = capacity;
        mat.width = w;
        mat.height = h;
        // Centres the mat horizontally from its slot count.
        mat.xpos = Screen.width / 2f - capacity * w / 2f;
        mat.ypos = y;
        mats.Add(mat);
        return mat;
    }

    public Texture2D GetLetterTex(string letter) {
        // Letters A to Z map to texture indexes, and any other character returns null.
        int i = letter[0] - 'A';
        if (i < 0 || i >= letterTextures.Length) {
            return null;
        }
        return letterTextures[i];
    }

    public void AddToList(Tile tile) {
        // Records the tile's standard sizes from its current width before CalcDimens runs: letters
        // at 60% of the width, numbers at 20%.
        tile.standardWidth = tile.width;
        tile.standardLetterSize = Mathf.RoundToInt(tile.width * 0.6f);
        tile.standardNumberSize = Mathf.RoundToInt(tile.width * 0.2f);
        tile.CalcDimens();
        tiles.Add(tile);
    }

    void Update() {
        tarea.Update(Vector3.zero, true);
        // After a removal, i is stepped back so the entry that moved into slot i is not skipped.
        for (int i = 0; i < enteredTimers.Count; i++) {
            enteredTimers[i] -= Time.deltaTime;
            if (enteredTimers[i] <= 0) {
                entered.RemoveAt(i);
                enteredRight.RemoveAt(i);
                enteredTimers.RemoveAt(i);
                i--;
            }
        }

        if (!quizOver) {
            UpdateClocks();
        }
        if (!quizOver && questionOver) {
            endTimer -= Time.deltaTime;
            if (endTimer <= 0) {
                current++;
                StartQuestion();
            }
        }

        // While the main view is inactive, the button selection is cleared and tiles and buttons
        // get no input.
        if (!saver.MainActive()) {
            btnS = -1;
            return;
        }
        // Flips the mouse y into GUI coordinates, whose origin is the top left.
        Vector3 mpos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f);
        if (!quizOver) {
            UpdateTiles(mpos);
        }
        // While the press is held, btnS follows the button under it, and releasing triggers the
        // last one selected. Sliding off a button before letting go cancels it. Once the quiz is
        // over, only button 3 can be selected.
        if (Input.GetMouseButton(0)) {
            btnS = -1;
            for (int i = 0; i < btnX.Length; i++) {
                if ((i == 3 || !quizOver) && mpos.x >= btnX[i] && mpos.x <= btnX[i] + btnW && mpos.y >= btnY && mpos.y <= btnY + btnH) {
                    btnS = i;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0)) {
            if (btnS > -1) {
                Trigger(btnStr[btnS]);
            }
            btnS = -1;
        }
    }

    void UpdateClocks() {
        if (!saver.timed) {
            return;
        }
        // When the whole-quiz clock runs out, the open question is finished first so it is marked,
        // and then the quiz ends.
        if (saver.totalTime > 0) {
            clock -= Time.deltaTime;
            if (clock <= 0) {
                clock = 0;
                if (!questionOver) {
                    FinishQuestion();
                }
                EndQuiz();
                return;
            }
        }
        // The per-question clock only finishes the question; the hang time then moves on to the
        // next one.
        if (saver.timePerWord > 0 && !questionOver) {
            questionClock -= Time.deltaTime;
            if (questionClock <= 0) {
                questionClock = 0;
                FinishQuestion();
            }
        }
    }

    //Tapping a tile moves it to the partner mat; with Drag Tiles on, tiles are dragged and dropped
    void UpdateTiles(Vector3 mpos) {
        // A setting of 0 is tap mode, where the pressed mat's own Update moves the tile.
        if (saver.GetTileDragSetting() == 0) {
            if (Input.GetMouseButtonDown(0)) {
                Tilemat mat = MatAt(mpos);
                if (mat != null) {
                    mat.Update();
                }
            }
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            // The loop does not break, so where tiles overlap, the last matching tile in the list
            // is picked.
            for (int i = 0; i < tiles.Count; i++) {
                if (mpos.x >= tiles[i].xpos && mpos.x <= tiles[i].xpos + tiles[i].width && mpos.y >= tiles[i].ypos && mpos.y <= tiles[i].ypos + tiles[i].height) {
                    dragged = tiles[i];
                    dragOffset = new Vector2(mpos.x - dragged.xpos, mpos.y - dragged.ypos);
                }
            }
        }
        if (dragged != null) {
            dragPos = new Vector2(mpos.x - dragOffset.x, mpos.y - dragOffset.y);
            if (!Input.GetMouseButton(0)) {
                Tilemat mat = MatAt(mpos);
                if (mat != null) {
                    // On release, the slot comes from the x offset and is clamped to the mat. With
                    // a mat at 100, slot width 50 and the mouse at 260, the slot is 3. Dropping
                    // off every mat leaves the tile's position unchanged, so it snaps back.
                    PlaceTile(dragged, mat, Mathf.Clamp(Mathf.FloorToInt((mpos.x - mat.xpos) / mat.width), 0, mat.capacity - 1));
                }
                dragged = null;
            }
        }
    }

    Tilemat MatAt(Vector3 mpos) {
        for (int i = 0; i < mats.Count; i++) {
            // A mat's width field is per slot, so its full extent is width times capacity.
            if (mpos.x >= mats[i].xpos && mpos.x <= mats[i].xpos + mats[i].width * mats[i].capacity && mpos.y >= mats[i].ypos && mpos.y <= mats[i].ypos + mats[i].height) {
                return mats[i];
            }
        }
        return null;
    }

    //Drops a tile into a slot, swapping with the tile that was there
    void PlaceTile(Tile tile, Tilemat mat, int slot) {
        Tile other = mat.tiles[slot];
        Tilemat from = tile.hostMat;
        int fromSlot = tile.matIndex;
        // The source slot is cleared first. A tile already in the target moves to the freed source
        // slot, and dropping a tile on its own slot just puts it back.
        from.tiles[fromSlot] = null;
        if (other != null && other != tile) {
            PutTile(other, from, fromSlot);
        }
        PutTile(tile, mat, slot);
    }

    void PutTile(Tile tile, Tilemat mat, int slot) {
        mat.tiles[slot] = tile;
        tile.hostMat = mat;
        tile.matIndex = slot;
        // Each slot adds one tile width plus one offset to the single offset before the first
        // tile.
        tile.xpos = mat.xpos + tile.tileOffset + tile.width * slot + tile.tileOffset * slot;
        tile.ypos = mat.ypos + (mat.height / 2 - tile.height / 2);
    }

    void Trigger(string code) {
        switch (code) {
            case ENTER:
                if (!questionOver) {
                    Enter();
                }
                break;
            case HINT:
                Hint();
                break;
            case SKIP:
                // Skips are limited by the Saver's count, and in whole-quiz timed mode each one
                // costs a time penalty.
                if (!questionOver && skipsUsed < saver.skips) {
                    skipsUsed++;
                    if (saver.timed && saver.totalTime > 0) {
                        clock -= saver.timePenaltySkip;
                    }
                    FinishQuestion();
                }
                break;
            case QUIT:
                // Quitting mid-quiz saves the boxes, and also autosaves progress when the ads
                // setting is 0. After the quiz ends, EndQuiz has already saved.
                if (!quizOver) {
                    if (saver.GetAdsEnabledSetting() == 0) {
                        AutoSave();
                    }
                    SaveBoxes();
                }
                saver.SmoothTransit("Landing Page");
                break;
        }
    }

    //A word of the question not yet found is found; any other word is wrong
    void Enter() {
        QuestionHolder qn = questions[current];
        List<string> words = tarea.GetWords();
        tarea.inputString = "";
        for (int i = 0; i < words.Count; i++) {
            // IndexOf takes the first match, so entering a word a second time counts as wrong and
            // does not add time or found words again.
            int ind = qn.anagrams.IndexOf(words[i]);
            bool right = ind >= 0 && !found[ind];
            if (right) {
                found[ind] = true;
                wordsFound++;
                if (saver.timed && saver.totalTime > 0) {
                    clock += saver.timeIncrement;
                }
            }
            entered.Add(words[i]);
            enteredRight.Add(right);
            enteredTimers.Add(saver.GetHangtimeSetting());
            // Every entered word, right or wrong, counts toward the next autosave.
            wordsSinceSave++;
        }
        if (FoundCount() == qn.uniqueCount) {
            FinishQuestion();
        }
        if (saver.GetAdsEnabledSetting() == 0 && wordsSinceSave >= saver.GetAutosaveSetting()) {
            AutoSave();
        }
    }

    void Hint() {
        // Each hint reveals the first word that is neither found nor hinted. Nothing is used up
        // when no such word remains or the hint allowance is spent.
        if (questionOver || hintsUsed >= saver.hints) {
            return;
        }
        QuestionHolder qn = questions[current];
        for (int i = 0; i < qn.uniqueCount; i++) {
            if (!found[i] && !hinted.Contains(qn.anagrams[i])) {
                hinted.Add(qn.anagrams[i]);
                hintsUsed++;
                if (saver.timed) {
                    clock -= saver.timePenaltyHint;
                    // The penalty comes off both clocks whenever the quiz is timed.
                    questionClock -= saver.timePenaltyHint;
                }
                return;
            }
        }
    }

    int FoundCount() {
        int n = 0;
        for (int i = 0; i < found.Length; i++) {
            if (found[i]) {
                n++;
            }
        }
        return n;
    }

    //Marks the question in its cardbox, then shows the solution for the hang time
    void FinishQuestion() {
        QuestionHolder qn = questions[current];
        int n = FoundCount();
        if (n == qn.uniqueCount) {
            numRight++;
        }
        if (saver.GetActiveCardbox() >= 0) {
            // The cardbox score is the percentage found; 2 of 3 words gives 67.
            saver.MarkCardbox(qn.alphagram, Mathf.RoundToInt(100f * n / qn.uniqueCount));
        }
        CardboxPlus box = saver.IsCardboxPlusQuiz() ? saver.GetActiveCardboxPlus() : null;
        if (box != null) {
            if (n == qn.uniqueCount) {
                box.MarkQuestionCorrect(qn.alphagram);
            }
            else {
                box.MarkQuestionWrong(qn.alphagram);
            }
            for (int i = 0; i < qn.uniqueCount; i++) {
                if (found[i]) {
                    box.MarkWordCorrect(qn.anagrams[i]);
                }
                else {
                    box.MarkWordWrong(qn.anagrams[i]);
                }
            }
        }
        // numDone goes up here, while current moves on only after the hang time. The counters
        // shown on screen and written by AutoSave make up for this through questionOver.
        numDone++;
        questionOver = true;
        endTimer = saver.GetHangtimeSetting();
    }

    void EndQuiz() {
        // Guarded so that reaching it from both the clock and StartQuestion saves only once.
        if (quizOver) {
            return;
        }
        quizOver = true;
        mats.Clear();
        tiles.Clear();
        SaveBoxes();
        // A finished quiz no longer needs its autosave.
        if (saveName != "") {
            saver.DeleteSavedQuiz(saveName);
        }
    }

    void SaveBoxes() {
        if (saver.GetActiveCardbox() >= 0) {
            saver.SaveCardboxInd(saver.GetActiveCardbox());
        }
        if (saver.IsCardboxPlusQuiz() && saver.GetActiveCardboxPlus() != null) {
            saver.SaveCardboxPlus(saver.GetActiveCardboxPlus());
        }
    }

    //Named after what the quiz was made of
    string QuizName() {
        // Names are tried in order: the CardboxPlus box, the cardbox, a filter-built custom quiz,
        // the word list name, then "Quiz".
        if (saver.IsCardboxPlusQuiz() && saver.GetActiveCardboxPlus() != null) {
            return saver.GetActiveCardboxPlus().name;
        }
        if (saver.GetActiveCardbox() >= 0) {
            return saver.GetCardboxes()[saver.GetActiveCardbox()].quizName;
        }
        if (saver.IsFilterLoad()) {
            return MainMenu.CUSTOM;
        }
        int code = saver.GetWordListCode();
        // List code 0, codes outside the name table and empty names all fall through to "Quiz".
        if (code > 0 && code < saver.GetWordListNames().Length && saver.GetWordListNames()[code] != "") {
            return saver.GetWordListNames()[code];
        }
        return "Quiz";
    }

    //Writes the questions not yet finished and the counters as a saved quiz
    public void AutoSave() {
        // A question that is already over has been marked, so the save starts from the next one.
        int first = questionOver ? current + 1 : current;
        if (quizOver || first >= questions.Count) {
            return;
        }
        if (saveName == "") {
            string name = QuizName();
            saveName = name;
            // Adds " 2", " 3" and so on until CheckSaveName accepts the name, giving "Quiz", then
            // "Quiz 2".
            for (int k = 2; !saver.CheckSaveName(saveName); k++) {
                saveName = name + " " + k;
            }
        }
        StreamWriter sw = File.CreateText(Application.persistentDataPath + Saver.SAVED_QUIZ_FILE + saveName + ".txt");
        sw.WriteLine(numDone);
        sw.WriteLine(numRight);
        // Words found in the open question are subtracted because that question is saved to be
        // asked again from the start.
        sw.WriteLine(wordsFound - (questionOver ? 0 : FoundCount()));
        sw.WriteLine(wordsTotal);
        sw.WriteLine(hintsUsed);
        sw.WriteLine(skipsUsed);
        // Layout: seven counter lines, then for each question its alphagram, its word count and
        // five lines per word (the word, its front and back hooks, and its inner front and back
        // hooks). LoadQuiz reads the same order.
        sw.WriteLine(questions.Count - first);
        for (int q = first; q < questions.Count; q++) {
            QuestionHolder qn = questions[q];
            sw.WriteLine(qn.alphagram);
            sw.WriteLine(qn.uniqueCount);
            for (int i = 0; i < qn.uniqueCount; i++) {
                sw.WriteLine(qn.anagrams[i]);
                sw.WriteLine(qn.frontHooks[i]);
                sw.WriteLine(qn.backHooks[i]);
                sw.WriteLine(qn.innerFrontHooks[i]);
                sw.WriteLine(qn.innerBackHooks[i]);
            }
        }
        sw.Close();
        saver.AddSavedQuiz(saveName);
        wordsSinceSave = 0;
    }

    void LoadQuiz(string name) {
        saveName = name;
        string path = Application.persistentDataPath + Saver.SAVED_QUIZ_FILE + name + ".txt";
        // A missing file leaves the question list empty, so StartQuestion ends the quiz at once.
        if (!File.Exists(path)) {
            return;
        }
        StreamReader sr = File.OpenText(path);
        // int.Parse throws if a counter line is missing or not a number.
        numDone = int.Parse(sr.ReadLine());
        numRight = int.Parse(sr.ReadLine());
        wordsFound = int.Parse(sr.ReadLine());
        wordsTotal = int.Parse(sr.ReadLine());
        hintsUsed = int.Parse(sr.ReadLine());
        skipsUsed = int.Parse(sr.ReadLine());
        int count = int.Parse(sr.ReadLine());
        for (int q = 0; q < count; q++) {
            QuestionHolder qn = new QuestionHolder();
            qn.alphagram = sr.ReadLine();
            qn.uniqueCount = int.Parse(sr.ReadLine());
            for (int i = 0; i < qn.uniqueCount; i++) {
                qn.anagrams.Add(sr.ReadLine());
                qn.frontHooks.Add(sr.ReadLine());
                qn.backHooks.Add(sr.ReadLine());
                qn.innerFrontHooks.Add(sr.ReadLine());
                qn.innerBackHooks.Add(sr.ReadLine());
            }
            questions.Add(qn);
        }
        sr.Close();
    }

    void OnGUI() {
        // Adds finished and remaining questions, with the current one counted as remaining only
        // while it is open. With 5 questions, 2 done and the current one open, the total is 2 + 3
        // = 5.
        int total = numDone + questions.Count - current - (questionOver ? 1 : 0);
        GUI.color = fontColor;
        if (quizOver) {
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.3f, Screen.width * 0.9f, rowH * 1.5f), "Quiz Complete", textStyle);
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.3f + rowH * 2, Screen.width * 0.9f, rowH), "Questions right : " + numRight + " / " + numDone, textStyle);
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.3f + rowH * 3, Screen.width * 0.9f, rowH), "Words found : " + wordsFound + " / " + wordsTotal, textStyle);
            DrawButton(3, MENU);
            GUI.color = Color.white;
            return;
        }

        QuestionHolder qn = questions[current];
        // While a question is open, its number is numDone + 1.
        GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.02f, Screen.width * 0.45f, rowH), "Question " + (numDone + (questionOver ? 0 : 1)) + " / " + total, textStyle);
        GUI.Label(new Rect(Screen.width * 0.55f, Screen.height * 0.02f, Screen.width * 0.45f, rowH), "Words " + FoundCount() + " / " + qn.uniqueCount, textStyle);
        if (saver.timed) {
            string time = "";
            if (saver.totalTime > 0) {
                time = "Time " + Mathf.CeilToInt(clock);
            }
            if (saver.timePerWord > 0) {
                time += (time == "" ? "" : "   ") + "Question time " + Mathf.CeilToInt(questionClock);
            }
            GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.02f + rowH, Screen.width * 0.9f, rowH), time, textStyle);
        }

        //Words found, or all of them once the question is over: front hooks, word, back hooks
        float y = Screen.height * 0.09f;
        // Rows shrink so that all words and hints fit into 24% of the screen height.
        float h = Mathf.Min(rowH, Screen.height * 0.24f / Mathf.Max(1, qn.uniqueCount + hinted.Count));
        for (int i = 0; i < qn.uniqueCount; i++) {
            if (found[i] || questionOver) {
                GUI.color = found[i] ? fontColor : MethodLib.DULL_RED;
                GUI.Label(new Rect(Screen.width * 0.05f, y, Screen.width * 0.25f, h), qn.frontHooks[i], textStyle);
                GUI.Label(new Rect(Screen.width * 0.32f, y, Screen.width * 0.4f, h), qn.innerFrontHooks[i] + qn.anagrams[i] + qn.innerBackHooks[i], textStyle);
                GUI.Label(new Rect(Screen.width * 0.72f, y, Screen.width * 0.25f, h), qn.backHooks[i], textStyle);
                y += h;
            }
        }
        GUI.color = fontColor;
        for (int i = 0; i < hinted.Count && !questionOver; i++) {
            // Hints for words found since are hidden.
            if (!found[qn.anagrams.IndexOf(hinted[i])]) {
                GUI.Label(new Rect(Screen.width * 0.05f, y, Screen.width * 0.9f, h), "Hint : " + hinted[i], textStyle);
                y += h;
            }
        }
        //The words entered, for the hang time, latest last
        int shown = Mathf.Min(6, entered.Count);
        for (int i = 0; i < shown; i++) {
            // Shows the last six entries, three per row.
            int e = entered.Count - shown + i;
            GUI.color = enteredRight[e] ? fontColor : MethodLib.DULL_RED;
            GUI.Label(new Rect(Screen.width * (0.05f + 0.3f * (i % 3)), Screen.height * 0.335f + rowH * (i / 3), Screen.width * 0.3f, rowH), entered[e] + (enteredRight[e] ? " : right" : " : wrong"), textStyle);
        }

        GUI.color = Color.white;
        for (int i = 0; i < mats.Count; i++) {
            mats[i].OnGUI();
        }
        for (int i = 0; i < tiles.Count; i++) {
            // The dragged tile is skipped here and drawn last at 0.8 alpha, so it appears above
            // the others.
            if (tiles[i] != dragged) {
                tiles[i].OnGUI();
            }
        }
        if (dragged != null) {
            dragged.OnGUIDragging(0.8f, dragPos);
        }

        tarea.OnGUI(1);
        for (int i = 0; i < btnStr.Length; i++) {
            DrawButton(i, btnStr[i]);
        }
        GUI.color = Color.white;
    }

    void DrawButton(int i, string label) {
        GUI.color = Color.white;
        // A selected button keeps white text on its selected texture, and any other button gets
        // black text.
        if (btnS == i) {
            GUI.DrawTexture(new Rect(btnX[i], btnY, btnW, btnH), buttonSelectedTex);
        }
        else {
            GUI.DrawTexture(new Rect(btnX[i], btnY, btnW, btnH), buttonTex);
            GUI.color = Color.black;
        }
        GUI.Label(new Rect(btnX[i], btnY, btnW, btnH), label, buttonStyle);
    }
}
