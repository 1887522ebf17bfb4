/*
 * Reads and writes the Saver's line-based text save files under a base path; the overloads without
 * a path use Application.persistentDataPath. Covered are the main settings file, the custom and
 * saved quiz lists, the cardbox index with one file per cardbox, and the cardbox-plus index with
 * one file per box. Most files start with a count line that says how many records follow, and
 * values are read with int, float and bool Parse, so a malformed line throws. The list loaders
 * rebuild their list fields from scratch and drop any name whose own file is missing unless
 * ignoreAdd is set. LoadCardbox chains into LoadCardboxes, which rewrites the index through
 * SaveCardbox when it drops entries, and loaders rename an old file name to the current one when
 * only the old file exists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;

public partial class Saver : MonoBehaviour
{
    /// <summary>
    /// The first line is a version number, and the loop replays cases 0 through that version in
    /// order, so each newer block of settings simply follows the older ones in the file. For
    /// example, a version 2 file supplies adsEnabled, playtime, the five timing floats, tile size,
    /// timed and dictionary, while the fields for cases 3 to 5 keep their in-memory values. Cases
    /// above 5 read nothing.
    /// </summary>
    public void LoadMainFile(string path){

        string mainPath = path + MAIN_SAVE_FILE;
        string customsPath = path + CUSTOM_QUIZ_FILES;
        // The customs and quizzes paths are used only for the write-time comparison after loading.
        string quizzesPath = path + SAVED_QUIZ_FILES;

        // Set when the file is missing or its version differs from saveVersion, so the main file
        // is rewritten afterwards by SaveMainFile.
        bool writeAfter = false;

        if(File.Exists(mainPath)){
            StreamReader sr = File.OpenText(mainPath);
            int version = int.Parse(sr.ReadLine());
            
            if(version != saveVersion){
                writeAfter = true;
            }
            for(int k = 0; k <= version; k++){
                switch(k){
                    case 0:
                        // AD check
                        adsEnabled = int.Parse(sr.ReadLine());
                        playtime = float.Parse(sr.ReadLine());
                        break;
                    case 1:
                        totalTime = float.Parse(sr.ReadLine());
                        timePerWord = float.Parse(sr.ReadLine());
                        timeIncrement = float.Parse(sr.ReadLine());
                        timePenaltyHint = float.Parse(sr.ReadLine());
                        timePenaltySkip = float.Parse(sr.ReadLine());
                        break;
                    case 2:
                        tileSizeSetting = int.Parse(sr.ReadLine());
                        timed = bool.Parse(sr.ReadLine());
                        dictionary = int.Parse(sr.ReadLine());
                        // The dictionary picks the background: DICT_CSW2015 gets CSWColor and any
                        // other code gets TWLColor. The color is applied to the camera at once,
                        // and case 3 may override it.
                        if(dictionary == DICT_CSW2015){
                            currentBGColor = CSWColor;
                        } else{
                            currentBGColor = TWLColor;
                        }
                        Camera.main.backgroundColor = currentBGColor;
                        break;
                    case 3:
                        colorUsage = int.Parse(sr.ReadLine());

                        // Four colors follow as twelve floats, one RGB triple each for background,
                        // font, tile and tile font. The three-argument Color constructor sets
                        // alpha to 1.
                        float tempR = float.Parse(sr.ReadLine());
                        float tempG = float.Parse(sr.ReadLine());
                        float tempB = float.Parse(sr.ReadLine());
                        customBGColor = new Color(tempR, tempG, tempB);

                        tempR = float.Parse(sr.ReadLine());
                        tempG = float.Parse(sr.ReadLine());
                        tempB = float.Parse(sr.ReadLine());
                        customFontColor = new Color(tempR, tempG, tempB);

                        tempR = float.Parse(sr.ReadLine());
                        tempG = float.Parse(sr.ReadLine());
                        tempB = float.Parse(sr.ReadLine());
                        customTileColor = new Color(tempR, tempG, tempB);

                        tempR = float.Parse(sr.ReadLine());
                        tempG = float.Parse(sr.ReadLine());
                        tempB = float.Parse(sr.ReadLine());
                        customTileFontColor = new Color(tempR, tempG, tempB);
                        // When colorUsage is 1, the custom background replaces the dictionary
                        // color that case 2 set.
                        if(colorUsage == 1){
                            Camera.main.backgroundColor = customBGColor;
                        }
                        break;
                    case 4:
                        // cardbox enabled
                        cboxEnabled = int.Parse(sr.ReadLine()); 
                        break;
                    case 5:
                        tileDragSetting = int.Parse(sr.ReadLine());
                        questionOrderSetting = int.Parse(sr.ReadLine());
                        wordHangtimeSetting = float.Parse(sr.ReadLine());
                        screenRotateSetting = int.Parse(sr.ReadLine());
                        deleteSetting= int.Parse(sr.ReadLine());
                        autosaveSetting = int.Parse(sr.ReadLine());
                        break; 
                }
            }
            
            // The reader is closed before SaveMainFile may run below, because that method writes
            // to this same path.
            sr.Close();
            // The loaded screen rotation setting is applied only on Android.
            if(Application.platform == RuntimePlatform.Android){
                SyncScreenRotationSetting();
            }
            
        } else{
            writeAfter = true;
        }

        if(writeAfter){
            SaveMainFile();
        }
        // When the lock file existed at startup, the write-time check is skipped and the lock file
        // is deleted. Any error from the delete is swallowed.
        if(skipSaveCheck){
            try{
                 File.Delete(Application.persistentDataPath + LOCK_FILE);
            } catch{

            }
        } else if(adsEnabled == 0){
            // With adsEnabled at 0, both list files must exist, or adsEnabled is set to 1 and
            // cboxEnabled to 0.
            if(!File.Exists(customsPath) || !File.Exists(quizzesPath)){
                adsEnabled = 1;
                cboxEnabled = 0;
            } else{
                DateTime writeTimeCs = File.GetLastWriteTime(customsPath);
                DateTime writeTimeZs = File.GetLastWriteTime(quizzesPath);
                DateTime writeTimeDi = File.GetLastWriteTime(mainPath);
                // Each check is one-directional, since Subtract is signed. A reset happens when
                // the customs file is more than 2500 ms newer than the quizzes file or the main
                // file, or when the quizzes file is more than 2500 ms newer than the main file.
                // For example, customs written at 10:00:05.000 and main at 10:00:01.000 gives 4000
                // ms, which triggers the reset. If SaveMainFile just ran, the main file is the
                // newest of the three.
                if(writeTimeCs.Subtract(writeTimeZs).TotalMilliseconds > 2500){
                    adsEnabled = 1;
                    cboxEnabled = 0;
                }
                if(writeTimeCs.Subtract(writeTimeDi).TotalMilliseconds > 2500){
                    adsEnabled = 1;
                    cboxEnabled = 0;
                }
                if(writeTimeZs.Subtract(writeTimeDi).TotalMilliseconds > 2500){
                    adsEnabled = 1;
                    cboxEnabled = 0;
                }
            }
        }
        // The Main Menu object is found by name, and PingPurchase is called only when it exists in
        // the current scene.
        GameObject objGo = GameObject.Find("Main Menu");
        if(objGo != null){
            objGo.GetComponent<MainMenu>().PingPurchase();
        }

    }

    public int RandomCode(){
        // Reseeding changes the shared UnityEngine.Random sequence for every later caller as well.
        UnityEngine.Random.InitState(UnityEngine.Random.Range(0,1000000));
        if(dictionary == DICT_CSW2015){
            // Integer Range excludes its maximum, so for CSW2015 the result lies between 1 and
            // numListCodes minus 1 and is never 0.
            return UnityEngine.Random.Range(1, numListCodes);
        }
        // For other dictionaries, the candidates are the indices of wordListStringsTWL entries
        // that are not empty strings, and one is picked uniformly.
        List<int> validCodes = new List<int>();
        for(int k = 0;k < wordListStringsTWL.Length; k++){
            if(!wordListStringsTWL[k].Equals("")){
                validCodes.Add(k);
            }
        }
        return validCodes[UnityEngine.Random.Range(0, validCodes.Count)];
    }

    public void DisplayQuickPlay(int ind){
        quickPlayDisplayed = ind;
    }

    public void LoadCustoms(){
        LoadCustoms(Application.persistentDataPath);
    }

    public void LoadCustoms(string path){
        string fileName = path+CUSTOM_QUIZ_FILES;
        // The list is replaced even when the index file is absent, which leaves it empty rather
        // than null.
        customSaveFiles = new List<string>();
        if (File.Exists(fileName))
        {
            StreamReader sr = File.OpenText(fileName);
            string s = "";
            // The layout is a count line, then one quiz name per line. A name is kept only if its
            // own file exists or ignoreAdd is set.
            int len = int.Parse(sr.ReadLine());
            for (int i = 0; i < len; i++)
            {
                s = sr.ReadLine();
                if(ignoreAdd || File.Exists(path + CUSTOM_QUIZ_FILE + s + ".txt")){
                    customSaveFiles.Add(s);
                }
            }

            sr.Close();
        }
    }

    public void SaveCustoms(){
        SaveCustoms(Application.persistentDataPath);
    }

    public void SaveCustoms(string path)
    {
        // Nothing is written while the list is null. Otherwise File.CreateText overwrites the
        // index with a count line followed by the names.
        if (customSaveFiles != null)
        {
            
            StreamWriter sw = File.CreateText(path+CUSTOM_QUIZ_FILES);
            sw.WriteLine(customSaveFiles.Count + "");
            for(int i = 0; i < customSaveFiles.Count; i++){
                sw.WriteLine(customSaveFiles[i] + "");
            }

            sw.Close();
        }
    }

    public void LoadCardbox(){
        LoadCardbox(Application.persistentDataPath);
    }

    public void LoadCardbox(string path){
        string fileName = path+CARDBOX_QUIZ_FILES;
        string fileNameOld = path+CARDBOX_QUIZ_FILES_OLD;
        cardboxes = new List<Cardbox>();
        // The old index name is renamed only when the current name does not exist, so an existing
        // current file is never replaced.
        if(!File.Exists(fileName)){
            if(File.Exists(fileNameOld)){
                File.Move(fileNameOld, fileName);
            }
        }
        if (File.Exists(fileName)){
            StreamReader sr = File.OpenText(fileName);
            // Each record is two lines, name then timestamp, matching what SaveCardbox and
            // SaveCardboxList write.
            int len = int.Parse(sr.ReadLine());
            for (int i = 0; i < len; i++){
                string fileNameSub = sr.ReadLine();
                string timestamp = sr.ReadLine();
                if(ignoreAdd || File.Exists(path + CARDBOX_QUIZ_FILE + fileNameSub + ".txt")){
                    cardboxes.Add(new Cardbox(fileNameSub, timestamp));
                }
            }
            sr.Close();
            // Per-cardbox details are loaded only when an index file was found.
            LoadCardboxes(path);
        }
    }

    public void SetCardboxCustomLoadLevel(string n){
        cardboxCustomLoadLevel = n;
    }

    public void LoadCardboxes(){
        LoadCardboxes(Application.persistentDataPath);
    }

    public void LoadCardboxes(string path){
        string fileName = path+CARDBOX_QUIZ_FILES;
        bool removed = false;
        // Each cardbox file holds type, word list index, dictionary, timestamp, a score count and
        // that many scores. When an entry is removed, i is decremented so the element that shifted
        // into slot i is not skipped.
        for(int i = 0; i < cardboxes.Count; i++){
            fileName = path + CARDBOX_QUIZ_FILE + cardboxes[i].quizName + ".txt";
            if(File.Exists(fileName)){
                StreamReader sr = File.OpenText(fileName);
                
                string s = sr.ReadLine();
                // A first line that is null, empty, or gives an empty result from MethodLib.Strip
                // with the digit set causes the file to be deleted and its entry dropped.
                if(s == null || s.Length == 0 ||  MethodLib.Strip(s, "0123456789").Length <= 0){
                    sr.Close();
                    File.Delete(fileName);
                    cardboxes.RemoveAt(i);
                    removed = true;
                    i--;
                    continue;
                }
                cardboxes[i].type = int.Parse(s);
                cardboxes[i].wordlistIndex = int.Parse(sr.ReadLine());
                cardboxes[i].dictionary = int.Parse(sr.ReadLine());
                // Codes above DICT_TWL2016, such as DICT_CSW2019 and DICT_TWL2019, are stored as
                // DICT_CSW2015 before SetDictCode runs.
                if(cardboxes[i].dictionary > DICT_TWL2016){
                    cardboxes[i].dictionary = DICT_CSW2015;
                }
                cardboxes[i].SetDictCode();
                cardboxes[i].cardboxTimestamp = new CardboxTimestamp(sr.ReadLine());
                int numWords = int.Parse(sr.ReadLine());
                for(int j = 0; j < numWords; j++){
                    s = sr.ReadLine();
                    cardboxes[i].cardboxScore.Add(int.Parse(s));
                }
                sr.Close();


            } else{
                cardboxes.RemoveAt(i);
                removed = true;
                i--;
            }
        }
        // Any removal rewrites the index and every remaining cardbox file through SaveCardbox.
        if(removed){
            SaveCardbox(path);
        }
    }


    public void LoadCardboxesPlus(bool flush){
        LoadCardboxesPlus(Application.persistentDataPath, flush);
    }

    public void LoadCardboxesPlus(string path, bool flush){
        StreamReader sr;
        string fileName = path+CARDBOX_PLUS_FILES;
        string fileNameOld = path+CARDBOX_PLUS_FILES_OLD;
        if(!File.Exists(fileName)){
            if(File.Exists(fileNameOld)){
                File.Move(fileNameOld, fileName);
            }
        }
        if(File.Exists(fileName)){
            sr = File.OpenText(fileName);
            int numCboxes = int.Parse(sr.ReadLine());
            // The list is replaced only when the index file exists; otherwise the current list is
            // left alone.
            cardboxesPlus = new List<CardboxPlus>();

            // With flush, each name is loaded fully from its own file, and names whose file is
            // missing come back null and are skipped. Without flush, each CardboxPlus is built
            // from its name alone.
            if(flush){
                for(int i = 0; i < numCboxes; i++){
                    CardboxPlus cbox = LoadCardboxPlus(sr.ReadLine());
                    if(cbox != null){
                        cardboxesPlus.Add(cbox);
                    }
                }
            } else{
                for(int i = 0; i < numCboxes; i++){
                    CardboxPlus cbox = new CardboxPlus(mmLink, this, sr.ReadLine());
                    if(cbox != null){
                        cardboxesPlus.Add(cbox);
                    }
                }
            }
            sr.Close();
        }

    }

    public void SaveCardboxesPlus(bool flush){
        SaveCardboxesPlus(Application.persistentDataPath, flush);
    }

    public void SaveCardboxesPlus(string path, bool flush){
        // The index is a count line, then one name per line. With flush set, every box's own file
        // is rewritten as well.
        StreamWriter sw = File.CreateText(path+CARDBOX_PLUS_FILES);
        sw.WriteLine(cardboxesPlus.Count.ToString());
        for(int i = 0 ; i < cardboxesPlus.Count; i++){
            sw.WriteLine(cardboxesPlus[i].name);
        }

        sw.Close();

        if(flush){
            for(int i = 0 ; i < cardboxesPlus.Count; i++){
                SaveCardboxPlus(cardboxesPlus[i], path);
            }
        }

    }

    public CardboxPlus LoadCardboxPlus(string name){
        return LoadCardboxPlus(name, Application.persistentDataPath);
    }

    /// <summary>
    /// The file layout is name, timestamp, question count, that many questions, the diff timestamp,
    /// a tier count with that many tier hours, and the update code. The trailing lines may be
    /// missing, and the method returns null when neither the current nor the old file exists.
    /// </summary>
    public CardboxPlus LoadCardboxPlus(string name, string path){
        Debug.Log("Loading Cbox plus : " + name);
        StreamReader sr;
        string fileName = path + CARDBOX_PLUS_FILE + name + ".txt";
        string oldFileName = path + CARDBOX_PLUS_FILE_OLD + name + ".txt";
        CardboxPlus result = new CardboxPlus(mmLink, this);
        if(!File.Exists(fileName)){
            if(File.Exists(oldFileName)){
                File.Move(oldFileName, fileName);
            } 
        }
        if(File.Exists(fileName)){
            sr = File.OpenText(fileName);
            result.name = sr.ReadLine();
            result.timestamp = new CardboxTimestamp(sr.ReadLine());
            result.timestampStr = result.timestamp.ToFancyString();
            int diff = 0;

            string s;

            int numQuestions = int.Parse(sr.ReadLine());
            for(int j = 0; j < numQuestions; j++){
                result.questions.Add(new CardboxQuestion(mmLink, sr.ReadLine()));
            }
            s = sr.ReadLine();
            DateTime now = DateTime.Now;
            // The diff timestamp is used only if the line is longer than 9 characters, and seconds
            // are set to 0. diff counts whole elapsed hours: 08:15 to 10:14 is 119 minutes, 119
            // divided by 60 is 1.98, which floors to 1. A timestamp in the future leaves diff at
            // 0.
            if(s != null && s.Length > 9){
                result.diffTimeStamp = new CardboxTimestamp(s);
                DateTime then = new DateTime(result.diffTimeStamp.year, result.diffTimeStamp.month, result.diffTimeStamp.day, result.diffTimeStamp.hour, result.diffTimeStamp.minute, 0);
                if(then.CompareTo(now) < 0){
                    diff = Mathf.FloorToInt(Mathf.FloorToInt((float) now.Subtract(then).TotalMinutes) / 60.0f);
                }
            }
            s = sr.ReadLine();
            if(s != null){
                // The tier count line goes through MethodLib.Strip with the digit set. When that
                // yields an empty string, no tier hours are read and tierHours keeps its values
                // from the constructor.
                s = MethodLib.Strip(s, "0123456789");
                if(s.Length > 0){
                    numQuestions = int.Parse(s);
                    for(int j = 0; j < numQuestions; j++){
                        result.tierHours[j] = int.Parse(sr.ReadLine());
                    }
                }
            }
            s = sr.ReadLine();
            if(s != null && s.Length > 0){
                try{
                    // A bad update code is ignored, and the value from the constructor stays.
                    result.updateCode = int.Parse(s);
                } catch {
                    //not expected to be invalid, just default
                }
            }


            sr.Close();

            // The diff timestamp is reset to now, with arguments in minute, hour, day, month, year
            // order, so the next save records this load and the same elapsed hours are not
            // subtracted again later.
            result.diffTimeStamp = new CardboxTimestamp(now.Minute, now.Hour, now.Day, now.Month, now.Year);
            // Each question with hours left loses diff hours, and while the result is not positive
            // it drops one tier and gains that lower tier's hours. For example, tier 2 with 3
            // hours left, diff 10, tierHours[1] of 4 and tierHours[0] of 2 goes from -7 to -3 at
            // tier 1, then to -1 at tier 0, and is then clamped to tier 0 with 0 hours left.
            if(diff > 0){
                for(int j = 0; j < result.questions.Count; j++){
                    if(result.questions[j].hoursLeft > 0) {
                        result.questions[j].hoursLeft -= diff;
                        if(result.questions[j].hoursLeft <= 0){
                            while(result.questions[j].hoursLeft <= 0){
                                if(result.questions[j].tier > 0){
                                    result.questions[j].tier--;
                                    result.questions[j].hoursLeft += result.tierHours[result.questions[j].tier];
                                } else{
                                    result.questions[j].tier = 0;
                                    result.questions[j].hoursLeft = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        } else{
            return null;
        }
    }

    public void SaveCardboxPlus(CardboxPlus cbox){
        SaveCardboxPlus(cbox, Application.persistentDataPath);
    }

    public void SaveCardboxPlus(CardboxPlus cbox, string path){
        Debug.Log("Saving CBOXPLUS");
        // A null box is only logged, and nothing is written.
        if(cbox == null){
            Debug.Log("Cboxplus null");
            return;
        }
        StreamWriter sw;
        string fileName = path + CARDBOX_PLUS_FILE + cbox.name + ".txt";

        // The file is written in exactly the order LoadCardboxPlus reads it, with numTiers
        // deciding how many tier hour lines follow.
        sw = File.CreateText(fileName);
        sw.WriteLine(cbox.name);
        sw.WriteLine(cbox.timestamp.ToString());
        // save active questions
        List<CardboxQuestion> qListLocal = cbox.questions;
        sw.WriteLine(qListLocal.Count.ToString());
        for(int i = 0; i < qListLocal.Count; i++){
            sw.WriteLine(qListLocal[i].ToString());
        }
        // save tiers

        sw.WriteLine(cbox.diffTimeStamp.ToString());

        sw.WriteLine(cbox.numTiers);
        for(int i = 0; i < cbox.numTiers; i++){
            sw.WriteLine(cbox.tierHours[i].ToString());
        }

        sw.WriteLine(cbox.updateCode);

        Debug.Log("Wrote to : " + fileName);
        sw.Close();
    }

    public void SaveCardbox(){
        SaveCardbox(Application.persistentDataPath);
    }

    public void SaveCardbox(string path){
        // This writes the index, then every cardbox file through SaveCardboxes. SaveCardboxList
        // below writes the index alone.
        if(cardboxes != null){
            
            StreamWriter sw = File.CreateText(path+CARDBOX_QUIZ_FILES);
            sw.WriteLine(cardboxes.Count.ToString());
            for (int i = 0; i < cardboxes.Count; i++)
            {
                sw.WriteLine(cardboxes[i].quizName);
                sw.WriteLine(cardboxes[i].timestamp);
            }
            sw.Close();
            SaveCardboxes(path);
        }
    }

    public void SaveCardboxList(){
        SaveCardboxList(Application.persistentDataPath);
    }

    public void SaveCardboxList(string path){
        if(cardboxes != null){
            StreamWriter sw = File.CreateText(path+CARDBOX_QUIZ_FILES);
            sw.WriteLine(cardboxes.Count.ToString());
            for (int i = 0; i < cardboxes.Count; i++){
                sw.WriteLine(cardboxes[i].quizName);
                sw.WriteLine(cardboxes[i].timestamp);
            }
            sw.Close();
        }
    }
    
    public void SaveCardboxes(){
        SaveCardboxes(Application.persistentDataPath);
    }

    public void SaveCardboxes(string path){
        if(cardboxes != null){
            for (int i = 0; i < cardboxes.Count; i++)
            {
                // The per-cardbox layout mirrors what LoadCardboxes reads: type, word list index,
                // dictionary, timestamp, count, then the scores.
                StreamWriter sw = File.CreateText(path+CARDBOX_QUIZ_FILE + cardboxes[i].quizName+".txt");
                sw.WriteLine(cardboxes[i].type.ToString());
                sw.WriteLine(cardboxes[i].wordlistIndex.ToString());
                sw.WriteLine(cardboxes[i].dictionary.ToString());
                sw.WriteLine(cardboxes[i].cardboxTimestamp.ToString());
                sw.WriteLine(cardboxes[i].cardboxScore.Count);
                for (int j = 0; j < cardboxes[i].cardboxScore.Count; j++){
                    sw.WriteLine(cardboxes[i].cardboxScore[j].ToString());
                }
                sw.Close();
            
            }
        }
    }

    public void SaveCardboxInd(int ind){
        SaveCardboxInd(ind, Application.persistentDataPath);
    }

    public void SaveCardboxInd(int ind, string path){
        if(cardboxes != null){
            // Only the cardbox at ind is rewritten, and then just the index, not the other cardbox
            // files.
            StreamWriter sw = File.CreateText(path+CARDBOX_QUIZ_FILE + cardboxes[ind].quizName+".txt");
            sw.WriteLine(cardboxes[ind].type.ToString());
            sw.WriteLine(cardboxes[ind].wordlistIndex.ToString());
            sw.WriteLine(cardboxes[ind].dictionary.ToString());
            sw.WriteLine(cardboxes[ind].cardboxTimestamp.ToString());
            sw.WriteLine(cardboxes[ind].cardboxScore.Count);
            for (int i = 0; i < cardboxes[ind].cardboxScore.Count; i++){
                sw.WriteLine(cardboxes[ind].cardboxScore[i].ToString());
            }
            sw.Close();
            SaveCardboxList(path);
        }
    }

    public void SetCardboxPlus(bool b){
        this.cardboxPlusCreation = b;
    }

    public bool AddCardbox(Cardbox cbox){
        // The name "quizzes" is rejected before anything is saved. Otherwise a duplicate, as
        // judged by EqualsCardBox, is not added, but SaveCardbox still runs, and the return value
        // tells whether the box was added.
        if(cbox.quizName.Equals("quizzes")){
            return false;
        }
        bool doAdd = true;
        for(int i = 0; i < cardboxes.Count; i++){
            if(cbox.EqualsCardBox(cardboxes[i])){
                doAdd = false;
            }
        }
        if(doAdd){
            cardboxes.Add(cbox);
        }
        SaveCardbox();
        return doAdd;
    }

    public void DeleteCardbox(int ind){
        string fileName = Application.persistentDataPath+CARDBOX_QUIZ_FILE + cardboxes[ind].quizName + ".txt";
        // The cardbox file is deleted only when deleteSetting is 1. The entry is always removed,
        // and the index and remaining files are rewritten.
        if(File.Exists(fileName) && deleteSetting == 1){
            File.Delete(fileName);
        }
        cardboxes.RemoveAt(ind);
        SaveCardbox();
    }

    public void MarkCardbox(string alpha, int score){
        // An activeCardbox of -1 means no cardbox is active. Otherwise the score is stored at the
        // position of alpha in that cardbox's alphagrams.
        if(activeCardbox > -1){
            int ind = cardboxes[activeCardbox].alphagrams.IndexOf(alpha);
            cardboxes[activeCardbox].cardboxScore[ind] = score;
        }
    }

    public bool IsCardboxPlusQuiz(){
        return cardboxPlusQuizActive;
    }

    public CardboxPlus GetActiveCardboxPlus(){
        return cardboxPlusActive;
    }

    public void LoadQuizzes(){
        LoadQuizzes(Application.persistentDataPath);
    }

    public void LoadQuizzes(string path){
        string fileName = path+SAVED_QUIZ_FILES;
        savedQuizzes = new List<string>();
        savedQuizTimestamps = new List<string>();
        if (File.Exists(fileName))
        {
            StreamReader sr = File.OpenText(fileName);
            string s = "";
            // Records are pairs of name and timestamp lines. Both lists are appended together, so
            // they stay aligned by index.
            int len = int.Parse(sr.ReadLine());
            
            for (int i = 0; i < len; i++)
            {
                s = sr.ReadLine();
                string time = sr.ReadLine();
                if(ignoreAdd || File.Exists(path + SAVED_QUIZ_FILE + s + ".txt")){
                    savedQuizzes.Add(s);
                    savedQuizTimestamps.Add(time);
                }
            }

            sr.Close();
        }
    }

    public void SaveQuizzes(){
        SaveQuizzes(Application.persistentDataPath);
    }

    public void SaveQuizzes(string path)
    {
        if (savedQuizzes != null)
        {
            
            // Each name is written with the timestamp at the same index, so savedQuizTimestamps
            // needs at least as many entries as savedQuizzes.
            StreamWriter sw = File.CreateText(path+SAVED_QUIZ_FILES);
            sw.WriteLine(savedQuizzes.Count + "");
            for(int i = 0; i < savedQuizzes.Count; i++){
                sw.WriteLine(savedQuizzes[i] + "");
                sw.WriteLine(savedQuizTimestamps[i] + "");
            }

            sw.Close();
        }
    }

    public void FreePools(){
    
    }
}
