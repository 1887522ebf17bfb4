/*
 * Part of the Saver component. It holds user settings, the saved-quiz and custom-quiz name lists,
 * store and purchase hooks, display colours and the pooling of word data used to build a
 * CardboxPlus. The quiz list methods keep names in step with .txt files under
 * Application.persistentDataPath, and after each list change they rewrite the index through
 * SaveQuizzes or SaveCustoms. Purchases go through a Purchaser that is created lazily: storeStatus
 * records whether a buy was asked for before the store existed, PingPurchaseInit resumes that buy,
 * and PingPurchaseComplete unlocks features and calls SaveMainFile. Changing the dictionary throws
 * away the cached WordBanks, which CompileBank and PreparePoolsForCardboxPlus read again later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public partial class Saver : MonoBehaviour
{
    /// <summary>
    /// Maps a bank code to a fixed integer, with a separate table for DICT_CSW2015 and for every
    /// other dictionary value. For example, FIVES_2000 gives 1003 under CSW2015 and 1001 otherwise.
    /// Several later codes in each word length only have a CSW2015 value, and any other dictionary
    /// falls through to the final return of 0. Unknown codes return 0 through default. A few cases
    /// return the same number either way, such as SIXES_12000 giving 11006.
    /// </summary>
    public int GetStartProbability(int bankCode)
	{
        switch (bankCode)
        {
            case FOURS_2000:
                if (dictionary == DICT_CSW2015)
                    return 1024;
                else
                    return 1027;
            case FOURS_3000:
                if (dictionary == DICT_CSW2015)
                    return 2001;
                else return 2016;
            case FOURS_4000:
                if (dictionary == DICT_CSW2015)
                    return 3001;
                else
                    return 3004;
            // Under any dictionary other than CSW2015, this case breaks out of the switch. The
            // method then ends with 0, not a table value.
            case FOURS_5000:
                if (dictionary == DICT_CSW2015)
                    return 4005;
                break;
            case FOURS_5625:
                if (dictionary == DICT_CSW2015)
                    return 5005;
                break;
            case FIVES_2000:
                if (dictionary == DICT_CSW2015)
                    return 1003;
                else return 1001;
            case FIVES_3000:
                if (dictionary == DICT_CSW2015)
                    return 2036;
                else return 2079;
            case FIVES_4000:
                if (dictionary == DICT_CSW2015)
                    return 3127;
                else return 3085;
            case FIVES_5000:
                if (dictionary == DICT_CSW2015)
                    return 4060;
                else return 4005;
            case FIVES_6000:
                if (dictionary == DICT_CSW2015)
                    return 5055;
                else return 5001;
            case FIVES_7000:
                if (dictionary == DICT_CSW2015)
                    return 6030;
                else return 6008;
            case FIVES_8000:
                if (dictionary == DICT_CSW2015)
                    return 7012;
                else return 7004;
            case FIVES_9000:
                if (dictionary == DICT_CSW2015)
                    return 8060;
                else return 8051;
            // From FIVES_10000 up to FIVES_12917 only CSW2015 has entries. Any other dictionary
            // breaks out and gets 0.
            case FIVES_10000:
                if (dictionary == DICT_CSW2015)
                    return 9013;
                else
                    break;

            case FIVES_11000:
                if (dictionary == DICT_CSW2015)
                    return 10016;
                else
                    break;

            case FIVES_12000:
                if (dictionary == DICT_CSW2015)
                    return 11065;
                else
                    break;

            case FIVES_12917:
                if (dictionary == DICT_CSW2015)
                    return 12002;
                else
                    break;

            case SIXES_2000:
                if (dictionary == DICT_CSW2015)
                    return 1035;
                else return 1050;
            case SIXES_3000:
                if (dictionary == DICT_CSW2015)
                    return 2034;
                else return 2018;
            case SIXES_4000:
                if (dictionary == DICT_CSW2015)
                    return 3048;
                else return 3004;
            case SIXES_5000:
                if (dictionary == DICT_CSW2015)
                    return 4032;
                else return 4018;
            case SIXES_6000:
                if (dictionary == DICT_CSW2015)
                    return 5002;
                else return 5037;
            case SIXES_7000:
                if (dictionary == DICT_CSW2015)
                    return 6005;
                else return 6038;
            case SIXES_8000:
                if (dictionary == DICT_CSW2015)
                    return 7037;
                else return 7108;
            case SIXES_9000:
                if (dictionary == DICT_CSW2015)
                    return 8023;
                else return 8001;
            case SIXES_10000:
                if (dictionary == DICT_CSW2015)
                    return 9018;
                else return 9014;
            case SIXES_11000:
                if (dictionary == DICT_CSW2015)
                    return 10026;
                else return 10039;
            case SIXES_12000:
                if (dictionary == DICT_CSW2015)
                    return 11006;
                else return 11006;
            case SIXES_13000:
                if (dictionary == DICT_CSW2015)
                    return 12023;
                else return 12002;
            case SIXES_14000:
                if (dictionary == DICT_CSW2015)
                    return 13016;
                else return 13008;
            case SIXES_15000:
                if (dictionary == DICT_CSW2015)
                    return 14004;
                else return 14004;
            case SIXES_16000:
                if (dictionary == DICT_CSW2015)
                    return 15084;
                else return 15002;
            case SIXES_17000:
                if (dictionary == DICT_CSW2015)
                    return 16007;
                else
                    break;

            case SIXES_18000:
                if (dictionary == DICT_CSW2015)
                    return 17002;
                else
                    break;

            case SIXES_19000:
                if (dictionary == DICT_CSW2015)
                    return 18037;
                else
                    break;

            case SIXES_20000:
                if (dictionary == DICT_CSW2015)
                    return 19030;
                else
                    break;

            case SIXES_21000:
                if (dictionary == DICT_CSW2015)
                    return 20001;
                else
                    break;

            case SIXES_22000:
                if (dictionary == DICT_CSW2015)
                    return 21001;
                else
                    break;

            case SIXES_22938:
                if (dictionary == DICT_CSW2015)
                    return 22004;
                else
                    break;

            case SEVENS_2000:
                if (dictionary == DICT_CSW2015)
                    return 1039;
                else return 1015;
            case SEVENS_3000:
                if (dictionary == DICT_CSW2015)
                    return 2062;
                else return 2057;
            case SEVENS_4000:
                if (dictionary == DICT_CSW2015)
                    return 3063;
                else return 3005;
            case SEVENS_5000:
                if (dictionary == DICT_CSW2015)
                    return 4007;
                else return 4008;
            case SEVENS_6000:
                if (dictionary == DICT_CSW2015)
                    return 5016;
                else return 5151;
            case SEVENS_7000:
                if (dictionary == DICT_CSW2015)
                    return 6004;
                else return 6006;
            case SEVENS_8000:
                if (dictionary == DICT_CSW2015)
                    return 7006;
                else return 7178;
            case SEVENS_9000:
                if (dictionary == DICT_CSW2015)
                    return 8004;
                else return 8001;
            case SEVENS_10000:
                if (dictionary == DICT_CSW2015)
                    return 9028;
                else return 9002;
            case SEVENS_11000:
                if (dictionary == DICT_CSW2015)
                    return 10100;
                else return 10181;
            case SEVENS_12000:
                if (dictionary == DICT_CSW2015)
                    return 11227;
                else return 11025;
            case SEVENS_13000:
                if (dictionary == DICT_CSW2015)
                    return 12045;
                else return 12027;
            case SEVENS_14000:
                if (dictionary == DICT_CSW2015)
                    return 13010;
                else return 13031;
            case SEVENS_15000:
                if (dictionary == DICT_CSW2015)
                    return 14001;
                else return 14031;
            case SEVENS_16000:
                if (dictionary == DICT_CSW2015)
                    return 15077;
                else return 15007;
            case SEVENS_17000:
                if (dictionary == DICT_CSW2015)
                    return 16011;
                else return 16020;
            case SEVENS_18000:
                if (dictionary == DICT_CSW2015)
                    return 17012;
                else return 17012;
            case SEVENS_19000:
                if (dictionary == DICT_CSW2015)
                    return 18126;
                else return 18006;
            case SEVENS_20000:
                if (dictionary == DICT_CSW2015)
                    return 19047;
                else return 19021;
            case SEVENS_21000:
                if (dictionary == DICT_CSW2015)
                    return 20057;
                else return 20023;
            case SEVENS_22000:
                if (dictionary == DICT_CSW2015)
                    return 21016;
                else return 21003;
            case SEVENS_23000:
                if (dictionary == DICT_CSW2015)
                    return 22029;
                else return 22002;
            case SEVENS_24000:
                if (dictionary == DICT_CSW2015)
                    return 23031;
                else return 23007;
            case SEVENS_25000:
                if (dictionary == DICT_CSW2015)
                    return 24013;
                else return 24002;
            case SEVENS_26000:
                if (dictionary == DICT_CSW2015)
                    return 25068;
                else
                    break;

            case SEVENS_27000:
                if (dictionary == DICT_CSW2015)
                    return 26009;
                else
                    break;

            case SEVENS_28000:
                if (dictionary == DICT_CSW2015)
                    return 27011;
                else
                    break;

            case SEVENS_29000:
                if (dictionary == DICT_CSW2015)
                    return 28066;
                else
                    break;

            case SEVENS_30000:
                if (dictionary == DICT_CSW2015)
                    return 29020;
                else
                    break;

            case SEVENS_31000:
                if (dictionary == DICT_CSW2015)
                    return 30042;
                else
                    break;

            case SEVENS_32000:
                if (dictionary == DICT_CSW2015)
                    return 31008;
                else
                    break;

            case SEVENS_33000:
                if (dictionary == DICT_CSW2015)
                    return 32003;
                else
                    break;

            case SEVENS_34171:
                if (dictionary == DICT_CSW2015)
                    return 33001;
                else
                    break;

            case EIGHTS_2000:
                if (dictionary == DICT_CSW2015)
                    return 1013;
                else return 1080;
            case EIGHTS_3000:
                if (dictionary == DICT_CSW2015)
                    return 2013;
                else return 2012;
            case EIGHTS_4000:
                if (dictionary == DICT_CSW2015)
                    return 3021;
                else return 3158;
            case EIGHTS_5000:
                if (dictionary == DICT_CSW2015)
                    return 4110;
                else return 4168;
            case EIGHTS_6000:
                if (dictionary == DICT_CSW2015)
                    return 5023;
                else return 5002;
            case EIGHTS_7000:
                if (dictionary == DICT_CSW2015)
                    return 6017;
                else return 6020;
            case EIGHTS_8000:
                if (dictionary == DICT_CSW2015)
                    return 7016;
                else return 7005;
            case EIGHTS_9000:
                if (dictionary == DICT_CSW2015)
                    return 8017;
                else return 8036;
            case EIGHTS_10000:
                if (dictionary == DICT_CSW2015)
                    return 9003;
                else return 9143;
            case EIGHTS_11000:
                if (dictionary == DICT_CSW2015)
                    return 10012;
                else return 10003;
            case EIGHTS_12000:
                if (dictionary == DICT_CSW2015)
                    return 11004;
                else return 11014;
            case EIGHTS_13000:
                if (dictionary == DICT_CSW2015)
                    return 12051;
                else return 12001;
            case EIGHTS_14000:
                if (dictionary == DICT_CSW2015)
                    return 13004;
                else return 13023;
            case EIGHTS_15000:
                if (dictionary == DICT_CSW2015)
                    return 14022;
                else return 14020;
            case EIGHTS_16000:
                if (dictionary == DICT_CSW2015)
                    return 15010;
                else return 15003;
            case EIGHTS_17000:
                if (dictionary == DICT_CSW2015)
                    return 16070;
                else return 16016;
            case EIGHTS_18000:
                if (dictionary == DICT_CSW2015)
                    return 17006;
                else return 17002;
            case EIGHTS_19000:
                if (dictionary == DICT_CSW2015)
                    return 18038;
                else return 18006;
            case EIGHTS_20000:
                if (dictionary == DICT_CSW2015)
                    return 19009;
                else return 19001;
            case EIGHTS_21000:
                if (dictionary == DICT_CSW2015)
                    return 20015;
                else return 20003;
            case EIGHTS_22000:
                if (dictionary == DICT_CSW2015)
                    return 21021;
                else return 21001;
            case EIGHTS_23000:
                if (dictionary == DICT_CSW2015)
                    return 22002;
                else return 22008;
            case EIGHTS_24000:
                if (dictionary == DICT_CSW2015)
                    return 23002;
                else return 23001;
            case EIGHTS_25000:
                if (dictionary == DICT_CSW2015)
                    return 24011;
                else return 24008;
            case EIGHTS_26000:
                if (dictionary == DICT_CSW2015)
                    return 25009;
                else return 25002;
            case EIGHTS_27000:
                if (dictionary == DICT_CSW2015)
                    return 26012;
                else return 26002;
            case EIGHTS_28000:
                if (dictionary == DICT_CSW2015)
                    return 27026;
                else return 27012;
            case EIGHTS_29000:
                if (dictionary == DICT_CSW2015)
                    return 28073;
                else return 28001;
            case EIGHTS_30000:
                if (dictionary == DICT_CSW2015)
                    return 29002;
                else return 29002;
            case EIGHTS_31000:
                if (dictionary == DICT_CSW2015)
                    return 30019;
                else return 30010;
            case EIGHTS_32000:
                if (dictionary == DICT_CSW2015)
                    return 31021;
                else
                    break;

            case EIGHTS_33000:
                if (dictionary == DICT_CSW2015)
                    return 32003;
                else
                    break;

            case EIGHTS_34000:
                if (dictionary == DICT_CSW2015)
                    return 33002;
                else
                    break;

            case EIGHTS_35000:
                if (dictionary == DICT_CSW2015)
                    return 34016;
                else
                    break;

            case EIGHTS_36000:
                if (dictionary == DICT_CSW2015)
                    return 35009;
                else
                    break;

            case EIGHTS_37000:
                if (dictionary == DICT_CSW2015)
                    return 36013;
                else
                    break;

            case EIGHTS_38000:
                if (dictionary == DICT_CSW2015)
                    return 37001;
                else
                    break;

            case EIGHTS_39000:
                if (dictionary == DICT_CSW2015)
                    return 38023;
                else
                    break;

            case EIGHTS_40000:
                if (dictionary == DICT_CSW2015)
                    return 39005;
                else
                    break;

            case EIGHTS_41000:
                if (dictionary == DICT_CSW2015)
                    return 40004;
                else
                    break;

            case EIGHTS_41883:
                if (dictionary == DICT_CSW2015)
                    return 41001;
                else
                    break;

            case NINES_2000:
                if (dictionary == DICT_CSW2015)
                    return 1010;
                else return 1013;
            case NINES_3000:
                if (dictionary == DICT_CSW2015)
                    return 2019;
                else return 2007;
            case NINES_4000:
                if (dictionary == DICT_CSW2015)
                    return 3043;
                else return 3005;
            case NINES_5000:
                if (dictionary == DICT_CSW2015)
                    return 4029;
                else return 4005;
            case NINES_6000:
                if (dictionary == DICT_CSW2015)
                    return 5003;
                else return 5002;
            case NINES_7000:
                if (dictionary == DICT_CSW2015)
                    return 6002;
                else return 6002;
            case NINES_8000:
                if (dictionary == DICT_CSW2015)
                    return 7014;
                else return 7005;
            case NINES_9000:
                if (dictionary == DICT_CSW2015)
                    return 8004;
                else return 8012;
            case NINES_10000:
                if (dictionary == DICT_CSW2015)
                    return 9001;
                else return 9001;
            case NINES_11000:
                if (dictionary == DICT_CSW2015)
                    return 10014;
                else return 10003;
            case NINES_12000:
                if (dictionary == DICT_CSW2015)
                    return 11006;
                else return 11011;
            case NINES_13000:
                if (dictionary == DICT_CSW2015)
                    return 12018;
                else return 12009;
            case NINES_14000:
                if (dictionary == DICT_CSW2015)
                    return 13003;
                else return 13001;
            case NINES_15000:
                if (dictionary == DICT_CSW2015)
                    return 14003;
                else return 14005;
            case NINES_16000:
                if (dictionary == DICT_CSW2015)
                    return 15004;
                else return 15001;
            case NINES_17000:
                if (dictionary == DICT_CSW2015)
                    return 16005;
                else return 16027;
            case NINES_18000:
                if (dictionary == DICT_CSW2015)
                    return 17029;
                else return 17001;
            case NINES_19000:
                if (dictionary == DICT_CSW2015)
                    return 18006;
                else return 18011;
            case NINES_20000:
                if (dictionary == DICT_CSW2015)
                    return 19004;
                else return 19001;
            case NINES_21000:
                if (dictionary == DICT_CSW2015)
                    return 20101;
                else return 20012;
            case NINES_22000:
                if (dictionary == DICT_CSW2015)
                    return 21038;
                else return 21002;
            case NINES_23000:
                if (dictionary == DICT_CSW2015)
                    return 22029;
                else return 22002;
            case NINES_24000:
                if (dictionary == DICT_CSW2015)
                    return 23003;
                else return 23002;
            case NINES_25000:
                if (dictionary == DICT_CSW2015)
                    return 24006;
                else return 24015;
            case NINES_26000:
                if (dictionary == DICT_CSW2015)
                    return 25002;
                else return 25010;
            case NINES_27000:
                if (dictionary == DICT_CSW2015)
                    return 26021;
                else return 26003;
            case NINES_28000:
                if (dictionary == DICT_CSW2015)
                    return 27003;
                else return 27004;
            case NINES_29000:
                if (dictionary == DICT_CSW2015)
                    return 28001;
                else return 28004;
            case NINES_30000:
                if (dictionary == DICT_CSW2015)
                    return 29006;
                else return 29001;
            case NINES_31000:
                if (dictionary == DICT_CSW2015)
                    return 30001;
                else return 30002;
            case NINES_32000:
                if (dictionary == DICT_CSW2015)
                    return 31012;
                else
                    break;

            case NINES_33000:
                if (dictionary == DICT_CSW2015)
                    return 32001;
                else
                    break;

            case NINES_34000:
                if (dictionary == DICT_CSW2015)
                    return 33001;
                else
                    break;

            case NINES_35000:
                if (dictionary == DICT_CSW2015)
                    return 34001;
                else
                    break;

            case NINES_36000:
                if (dictionary == DICT_CSW2015)
                    return 35004;
                else
                    break;

            case NINES_37000:
                if (dictionary == DICT_CSW2015)
                    return 36001;
                else
                    break;

            case NINES_38000:
                if (dictionary == DICT_CSW2015)
                    return 37001;
                else
                    break;

            case NINES_39000:
                if (dictionary == DICT_CSW2015)
                    return 38001;
                else
                    break;

            case NINES_40000:
                if (dictionary == DICT_CSW2015)
                    return 39001;
                else
                    break;

            case NINES_41000:
                if (dictionary == DICT_CSW2015)
                    return 40001;
                else
                    break;

            case NINES_42294:
                if (dictionary == DICT_CSW2015)
                    return 41001;
                else
                    break;

            // Codes outside the table, including the *_EVEN pool codes, land here.
            default:
                return 0;
        }
        // Reached only by the break branches above, so it covers the CSW2015-only codes under
        // another dictionary.
        return 0;
    }

    /// <summary>
    /// Builds a "date time" label from the current culture's short date and short time strings. It
    /// trims the year and the AM/PM marker so the label stays compact. AddSavedQuiz stores this
    /// label next to each saved quiz name.
    /// </summary>
    public string GetTimeStamp()
    {
        string d = DateTime.Now.ToShortDateString();
        // When the short date is longer than eight characters, it removes two characters starting
        // four from the end. For a ten-character date ending in a four-digit year, this drops the
        // first two digits of the year and leaves a two-digit year.
        if(d.Length > 8)
        {
            d = d.Remove(d.Length - 4, 2);
        }

        string t = DateTime.Now.ToShortTimeString();
        // The branch is picked from the last two characters of the time. A trailing "AM" is
        // dropped, "PM" is turned into a 24-hour hour, and anything else is treated as already
        // 24-hour.
        if(t.Substring(t.Length - 2, 2) == "AM")
        {
            // Removes the space and "AM", so "9:05 AM" (length 7) becomes "9:05".
            if(t.Length > 3) { t = t.Remove(t.Length - 3, 3); }
        }
        else if(t.Substring(t.Length - 2, 2) == "PM")
        {
            // Needs more than six characters so that there are hour digits in front of ":mm PM".
            if(t.Length > 6)
            {
                // Removing the last six characters leaves only the hour. For "9:05 PM" this is
                // "9".
                string hourText = t.Remove(t.Length - 6, 6);
                // The conversion happens only when MethodLib.Strip with the digit set returns
                // non-empty text. Otherwise t keeps its "PM" form.
                if(MethodLib.Strip(hourText, "0123456789").Length > 0)
                {
                    int hour = int.Parse(hourText);
                    hour += 12;
                    // Rebuilds the time as hour plus 12 and the three characters ":mm". "9:05 PM"
                    // gives 21 and ":05", which is "21:05".
                    hourText = hour.ToString() + t.Substring(t.Length - 6, 3);
                    t = hourText;
                }
            }
        }
        else
        {
            // Non-AM/PM times longer than five characters lose their last three characters. An
            // eight-character "hh:mm:ss" value becomes "hh:mm".
            if(t.Length > 5) { t = t.Remove(t.Length - 3, 3); }
        }

        return d + " " + t;
    }

    /// <summary>
    /// Records that a quiz named filename was saved, or refreshes its timestamp if the name is
    /// already listed. It then writes the list out through SaveQuizzes.
    /// </summary>
    public void AddSavedQuiz(string filename)
    {
        // Both lists are created together only when savedQuizzes is null. savedQuizzes and
        // savedQuizTimestamps are parallel lists, and index i in one belongs to index i in the
        // other.
        if (savedQuizzes == null) { savedQuizzes = new List<string>(); savedQuizTimestamps = new List<string>(); }

        // IndexOf returns -1 for a new name. That decides between appending at the end of both
        // lists and overwriting the existing slot.
        int i = savedQuizzes.IndexOf(filename);
        if(i < 0) { savedQuizzes.Add(filename); }
        if(i < 0)
        {
            // The new timestamp goes to the same index as the name that was just appended, which
            // keeps the two lists aligned.
            savedQuizTimestamps.Add(GetTimeStamp());
        }
        else
        {
            // A name that is saved again keeps its position. Only its timestamp is replaced.
            savedQuizTimestamps[i] = GetTimeStamp();
        }

        SaveQuizzes();
    }

    /// <summary>
    /// Removes the saved quiz at index ind from both parallel lists and saves the index. The file
    /// on disk is deleted only when deleteSetting is 1. An ind outside the list makes the List
    /// indexer throw ArgumentOutOfRangeException before anything is removed.
    /// </summary>
    public void DeleteSavedQuiz(int ind)
    {
        // The path is the persistent data folder plus SAVED_QUIZ_FILE, the stored name and ".txt".
        // It must match how the quiz file was written.
        string f = Application.persistentDataPath + SAVED_QUIZ_FILE + savedQuizzes[ind] + ".txt";
        if (File.Exists(f))
        {
            if (deleteSetting == 1)
            {
                File.Delete(f);
            }
        }
        // The entry leaves the lists whether or not the file was found or deleted. With
        // deleteSetting not 1, the file stays on disk but is no longer listed.
        savedQuizzes.RemoveAt(ind);
        // Removing the same index from the timestamp list keeps the two lists paired. Skipping
        // this would shift every later timestamp onto the wrong quiz.
        savedQuizTimestamps.RemoveAt(ind);
        SaveQuizzes();
    }

    /// <summary>
    /// Same pattern as DeleteSavedQuiz for the custom list: an optional file delete gated by
    /// deleteSetting, then removal from customSaveFiles and a rewrite through SaveCustoms.
    /// </summary>
    public void DeleteCustomQuiz(int ind)
	{
        string f = Application.persistentDataPath + CUSTOM_QUIZ_FILE + customSaveFiles[ind] + ".txt";
        if (File.Exists(f))
        {
            if (deleteSetting == 1)
            {
                File.Delete(f);
            }
        }
        customSaveFiles.RemoveAt(ind);
        SaveCustoms();
    }

    /// <summary>
    /// Looks up the name and delegates to the index overload. An unknown name does nothing, so no
    /// file is touched and nothing is saved.
    /// </summary>
    public void DeleteSavedQuiz(string name)
	{
        int i = savedQuizzes.IndexOf(name);
        if (i > -1)
        {
            DeleteSavedQuiz(i);
        }
	}

    /// <summary>
    /// Deletes only the file for name, still only when deleteSetting is 1. The savedQuizzes and
    /// savedQuizTimestamps lists are left as they are, and no save is triggered.
    /// </summary>
    public void ForceDeleteSavedQuiz(string name)
    {
        string f = Application.persistentDataPath + SAVED_QUIZ_FILE + name + ".txt";
        if (File.Exists(f))
        {
            if (deleteSetting == 1)
            {
                File.Delete(f);
            }
        }
    }

    /// <summary>
    /// Returns true when name is free to use as a custom quiz name. A null customSaveFiles list
    /// counts as no names taken. Unlike CheckSaveName, an empty name is not rejected here.
    /// </summary>
    public bool CheckCustomName(string name)
	{
        if(customSaveFiles != null)
		{
            if (customSaveFiles.Contains(name))
            {
                return false;
            }
            else
            {
                return true;
            }
		}
        else
		{
            return true;

        }
    }

    /// <summary>
    /// Returns true only for a non-empty name that is not already in savedQuizzes. An empty name
    /// always returns false. A null name throws at name.Length, because nothing checks it first.
    /// </summary>
    public bool CheckSaveName(string name)
    {
        if (name.Length > 0)
		{
            if (savedQuizzes != null)
            {
                if (savedQuizzes.Contains(name))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
		}
		else
		{
            return false;
        }
    }

    /// <summary>
    /// Called once the store is ready. storeStatus 1 means the store was created with no buy
    /// pending, so it moves to 3. Status 2 means MakePurchase or MakePurchaseExtra asked for a buy
    /// before the store existed, so the premium purchase runs now through MakePurchase. Any other
    /// status does nothing.
    /// </summary>
    public void PingPurchaseInit()
    {
        if (storeStatus == 1)
        {
            storeStatus = 3;
        }
        else if(storeStatus == 2)
		{
            MakePurchase();
		}
    }

    /// <summary>
    /// Applies a finished purchase by status code. 2 turns ads off, 4 turns the cardbox feature on,
    /// and 6 does both. After each of these it refreshes the menu and persists through
    /// SaveMainFile. Other codes change nothing.
    /// </summary>
    public void PingPurchaseComplete(int status)
    {
        // GetComponent is called on the Find result without a null check. A GameObject named "Main
        // Menu" must therefore exist when this runs, for any status.
        MainMenu m = GameObject.Find("Main Menu").GetComponent<MainMenu>();
        if (status == 2)
        {
            adsEnabled = 0;
            m.PingPurchase();
            SaveMainFile();
        }
        else if (status == 4)
        {
            cboxEnabled = 1;
            m.PingPurchase();
            SaveMainFile();
        }
        else if (status == 6)
        {
            adsEnabled = 0;
            cboxEnabled = 1;
            m.PingPurchase();
            SaveMainFile();
        }
    }

    /// <summary>
    /// Caches the premium price as a float for arithmetic and as the store's display string. If the
    /// main menu is open, it also shows the string there. When the menu is absent, the cached
    /// values are still kept for GetPurchasePrice and GetPurchaseString.
    /// </summary>
    public void SetProductPrice(decimal val, string str)
    {
        // The decimal to float cast can lose precision. Text shown to the user should come from
        // str, not from this number.
        purchaseValue = (float)val;
        purchaseString = str;
        GameObject g = GameObject.Find("Main Menu");
        if (g != null)
        {
            g.GetComponent<MainMenu>().PingPrice(str);
        }
    }

    /// <summary>
    /// Caches all three products in one call. The parameters come in the order premium, cardbox,
    /// bundle, but the menu is pinged in the order premium, bundle, cardbox. When matching pairs,
    /// go by the parameter names.
    /// </summary>
    public void SetProductPrice(decimal val, string str, decimal val2, string str2, decimal val3, string str3)
    {
        purchaseValue = (float)val;
        purchaseString = str;
        purchaseValueCbox = (float)val2;
        purchaseStringCbox = str2;
        purchaseValueBund = (float)val3;
        purchaseStringBund = str3;
        GameObject g = GameObject.Find("Main Menu");
        if (g != null)
        {
            MainMenu m = g.GetComponent<MainMenu>();
            m.PingPrice(str);
            m.PingPriceBund(str3);
            m.PingPriceCbox(str2);
        }
    }

    /// <summary>
    /// Caches and displays only the bundle price. It follows the same menu-optional pattern as
    /// SetProductPrice.
    /// </summary>
    public void SetBundlePrice(decimal val, string str)
    {
        purchaseValueBund = (float)val;
        purchaseStringBund = str;
        GameObject g = GameObject.Find("Main Menu");
        if (g != null)
        {
            g.GetComponent<MainMenu>().PingPriceBund(str);
        }
    }

    /// <summary>
    /// Caches and displays only the cardbox price. The menu is updated only when it is found.
    /// </summary>
    public void SetCardboxPrice(decimal val, string str)
    {
        purchaseValueCbox = (float)val;
        purchaseStringCbox = str;
        GameObject g = GameObject.Find("Main Menu");
        if (g != null)
        {
            g.GetComponent<MainMenu>().PingPriceCbox(str);
        }
    }

    /// <summary>
    /// A null cbox means a new CardboxPlus is being created: the creation flag is set and any
    /// active one is cleared. A non-null cbox becomes the active one and sets cardboxBankCreation
    /// instead. Neither branch resets the other branch's flag; NullifyCardboxPlus does that.
    /// </summary>
    public void SetActiveCardboxPlus(CardboxPlus cbox)
	{
        if (cbox == null)
		{
            cardboxPlusCreation = true;
            cardboxPlusActive = null;
		}
		else
		{
            cardboxPlusActive = cbox;
            cardboxBankCreation = true;
        }
		
	}

    /// <summary>
    /// Clears the active CardboxPlus, its quiz flag and both creation flags together, returning the
    /// CardboxPlus state to idle.
    /// </summary>
    public void NullifyCardboxPlus()
	{
        cardboxPlusQuizActive = false;
        cardboxPlusActive = null;
        cardboxBankCreation = false;
        cardboxPlusCreation = false;
    }

    /// <summary>
    /// Returns the value cached by SetProductPrice. It stays at the field's default until a price
    /// has been received.
    /// </summary>
    public float GetPurchasePrice()
    {
        return purchaseValue;
    }

    public string GetPurchaseString()
    {
        return purchaseString;
    }

    public float GetCardboxPrice()
    {
        return purchaseValueCbox;
    }

    public string GetCardboxString()
    {
        return purchaseStringCbox;
    }

    public float GetBundlePrice()
    {
        return purchaseValueBund;
    }

    public string GetBundleString()
    {
        return purchaseStringBund;
    }

    /// <summary>
    /// The colour setters only store the value. The custom colours take effect only when colorUsage
    /// is non-zero, and nothing here persists them.
    /// </summary>
    public void SetCustomBGColor(Color col)
    {
        customBGColor = col;
    }
    
    public void SetCustomTileColor(Color col)
    {
        customTileColor = col;
    }

    public void SetCustomTileFontColor(Color col)
    {
        customTileFontColor = col;
    }

    public void SetCustomFontColor(Color col)
    {
        customFontColor = col;

    }

    public Color GetCustomBGColor()
    {
        return customBGColor;
    }

    public Color GetCustomTileColor()
    {
        return customTileColor;
    }

    public Color GetCustomTileFontColor()
    {
        return customTileFontColor;
    }

    public Color GetCustomFontColor()
    {
        return customFontColor;
    }

    /// <summary>
    /// With colorUsage 0 the theme colour currentBGColor is used. Any other value switches to the
    /// user's custom background.
    /// </summary>
    public Color GetMainBGColor()
    {
        if (colorUsage == 0)
        {
            return currentBGColor;
        }
        else
        {
            return customBGColor;
        }
    }

    /// <summary>
    /// The default theme uses white text. A custom scheme uses customFontColor.
    /// </summary>
    public Color GetMainFontColor()
    {
        if (colorUsage == 0)
        {
            return Color.white;
        }
        else
        {
            return customFontColor;
        }
    }

    /// <summary>
    /// The default theme uses white tiles, otherwise customTileColor.
    /// </summary>
    public Color GetMainTileColor()
    { 
        if (colorUsage == 0)
        { 
            return Color.white;
        }
        else
        {
            return customTileColor;
        }
    }

    /// <summary>
    /// The default theme uses black tile letters, so they contrast with the white default tiles.
    /// </summary>
    public Color GetMainTileFontColor()
    {
        if (colorUsage == 0)
        {
            return Color.black;
        }
        else
        {
            return customTileFontColor;
        }
    }

    /// <summary>
    /// Switches the active dictionary. Only a real change discards every cached WordBank and its
    /// status, by allocating fresh arrays of numListCodes entries, and starts the colour
    /// transition. Setting the same dictionary again keeps the caches.
    /// </summary>
    public void SetDictionary(int dict)
	{
		if(dict != dictionary)
		{
            // The new arrays mean any bank has to be compiled again, for example through
            // CompileBank, before its data is read under the new dictionary.
            wordBankStatus = new int[numListCodes];
            wordBanks = new WordBank[numListCodes];

            // Any code other than DICT_CSW2015 gets TWLColor. While TransitColor runs, dictionary
            // still holds the old value, because it is assigned only after this block.
            if(dict == DICT_CSW2015)
			{
                TransitColor(CSWColor);
			}
            else
			{
                TransitColor(TWLColor);
			}

            for(int i = 0; i < wordBanks.Length; i++)
			{
                wordBanks[i] = null;
			}
        }
		dictionary = dict;
	}

    public int GetDictionary()
	{
        return dictionary;
	}

    /// <summary>
    /// Creates the Purchaser on the first call and marks storeStatus 1, so that PingPurchaseInit
    /// can tell a plain init from a pending buy. Once the store exists, later calls just show the
    /// cached premium price again on the menu, if the menu is present.
    /// </summary>
    public void InitiatePurchase()
    {
        if (store == null)
        {
            storeStatus = 1;
            store = new Purchaser();
        }
		else
		{
            GameObject g = GameObject.Find("Main Menu");
            if (g != null)
            {
                g.GetComponent<MainMenu>().PingPrice(purchaseString);
            }
        }
        
    }

    /// <summary>
    /// Buys the premium pass when the store exists. Otherwise it starts the store and overwrites
    /// the 1 set by InitiatePurchase with 2. That makes PingPurchaseInit call back into this method
    /// once the store is ready. The order matters: setting 2 before InitiatePurchase would be
    /// overwritten by 1.
    /// </summary>
    public void MakePurchase()
    {
        if (store != null)
        {
            store.BuyPremiumPass();
        }
        else
        {
            InitiatePurchase();
            storeStatus = 2;
        }
    }

    /// <summary>
    /// While ads are still enabled (1), it buys the bundle. Once ads are already off, it buys only
    /// the cardbox product. Without a store it queues status 2 the same way as MakePurchase, and
    /// PingPurchaseInit then resumes through MakePurchase.
    /// </summary>
    public void MakePurchaseExtra()
	{
        if (store != null)
        {
            if(adsEnabled == 1)
            {
                store.BuyBundle();
            }
            else
			{
                store.BuyCardboxPlus();
			}
        }
        else
        {
            InitiatePurchase();
            storeStatus = 2;
        }
    }

    /// <summary>
    /// Appends without a duplicate check (CheckCustomName does that test) and saves at once.
    /// customSaveFiles must already be non-null.
    /// </summary>
    public void AddCustomName(string name)
    {
        customSaveFiles.Add(name);
        SaveCustoms();
    }

    /// <summary>
    /// Returns the live list, not a copy. Callers that change it alter Saver's state without
    /// triggering SaveCustoms.
    /// </summary>
    public List<string> GetCustomNames()
    {
        return customSaveFiles;
    }

    /// <summary>
    /// Live list, paired index for index with GetSavedQuizTimestamps. Changing one without the
    /// other breaks the pairing.
    /// </summary>
    public List<string> GetSavedQuizzes()
    {
        return savedQuizzes;
    }

    public List<string> GetSavedQuizTimestamps()
    {
        return savedQuizTimestamps;
    }

    public List<Cardbox> GetCardboxes()
	{
        return cardboxes;
	}
    public List<CardboxPlus> GetCardboxesPlus()
    {
        return cardboxesPlus;
    }

    /// <summary>
    /// Parses the word hang time, clamps it to 0.10 to 5.00 seconds and stores it. A parsed 7.5
    /// becomes 5.00, and 0.05 becomes 0.10. If MethodLib.ValidateFloat returns empty text, the
    /// previous setting is kept. float.Parse follows the current culture and throws FormatException
    /// on text it cannot read.
    /// </summary>
    public void SetHangtimeSetting(string ht)
    {
        float hangtime = 0.00f;
        ht = MethodLib.ValidateFloat(ht);
        if (ht.Length > 0)
        {
            hangtime = float.Parse(ht);
            if (hangtime < 0.10f) { hangtime = 0.10f; }
            else if (hangtime > 5.00f) { hangtime = 5.00f; }
            wordHangtimeSetting = hangtime;
        }
    }

    public float GetHangtimeSetting()
    {
        return wordHangtimeSetting;
    }

    public int GetScreenRotateSetting()
	{
        return screenRotateSetting;
	}

    /// <summary>
    /// Stores the rotation mode and applies it to Screen at once.
    /// </summary>
    public void SetScreenRotateSetting(int s)
	{
        screenRotateSetting = s;
        SyncScreenRotationSetting();
	}

    /// <summary>
    /// Mode 1 allows all four orientations. Any other value locks rotation to the family the screen
    /// is in now: portrait when it is taller than wide, otherwise landscape. A square screen
    /// therefore counts as landscape.
    /// </summary>
    public void SyncScreenRotationSetting()
	{
        if (screenRotateSetting == 1)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
        }
        else
        {
            // Both portrait directions stay allowed, so the device can still flip upside down
            // within the locked family.
            if (Screen.height > Screen.width)
            {
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToLandscapeLeft = false;

                Screen.autorotateToPortraitUpsideDown = true;
                Screen.autorotateToPortrait = true;
            }
            else
            {
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;

                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;

            }

        }
    }

    /// <summary>
    /// The size, tile size and autosave int setters store the value as given, with no range check.
    /// Only the string overload of SetAutosaveSetting clamps.
    /// </summary>
    public void SetSizeSetting(int s)
	{
        sizeSetting = s;
	}

    public int GetSizeSetting()
    {
        return sizeSetting;
    }

    public int GetTileSizeSetting()
    {
        return tileSizeSetting;
    }

    public void SetTileSizeSetting(int size)
    {
        tileSizeSetting = size;
    }

    public int GetAutosaveSetting()
    {
        return autosaveSetting;
    }

    public void SetAutosaveSetting(int auto)
    {
        autosaveSetting = auto;
    }

    /// <summary>
    /// Accepts text input. It keeps what MethodLib.Strip returns for the digit set and clamps the
    /// result to 5 to 50. 3 becomes 5, 80 becomes 50, and 20 is kept. If the stripped text is
    /// empty, the current autosaveSetting is kept. int.Parse throws if the remaining text is not a
    /// valid int.
    /// </summary>
    public void SetAutosaveSetting(string auto)
	{
        int freq = autosaveSetting;
        auto = MethodLib.Strip(auto, "0123456789");
        if (auto.Length > 0)
        {
            freq = int.Parse(auto);

            if (freq < 5) { freq = 5; }
            else if (freq > 50) { freq = 50; }
        }

        autosaveSetting = freq;
    }

    public int GetDeleteSetting()
    {
        return deleteSetting;
    }

    /// <summary>
    /// deleteSetting 1 is the only value that lets the delete methods above remove quiz files from
    /// disk.
    /// </summary>
    public void SetDeleteSetting(int s)
    {
        deleteSetting = s;
    }

    public int GetAdsEnabledSetting()
    {
        return adsEnabled;
    }

    public int IsCardboxEnabled()
    {
        return cboxEnabled;
    }

    public void SetAdsEnabledSetting(int en)
    {
        adsEnabled = en;
    }

    /// <summary>
    /// Holds a pending custom quiz name. PreparePoolsForCardboxPlus registers it the next time
    /// filtered data is pooled.
    /// </summary>
    public void SetCustomName(string name)
    {
        customNameTemp = name;
    }

    public bool GetIncludeAllSetting()
    {
        return incAllSetting;
    }

    public void SetIncludeAllSetting(bool s)
    {
        incAllSetting = s;
    }

    /// <summary>
    /// Rebuilds eight parallel pool lists from the current word source and wraps them in a new
    /// CardboxPlus named "Temp". Each source bank is appended field by field in the same order.
    /// This keeps entry n of every pool describing the same item, as long as each bank's own lists
    /// are aligned.
    /// </summary>
    public CardboxPlus PreparePoolsForCardboxPlus()
	{
        // New lists are allocated on every call, so a CardboxPlus built earlier keeps its own
        // lists and is not cleared.
        pooledAlphas = new List<string>();
        pooledBacks = new List<string>();
        pooledFronts = new List<string>();
        pooledWords = new List<string>();
        pooledUniques = new List<string>();
        pooledCounts = new List<int>();
        pooledInnerFronts = new List<string>();
        pooledInnerBacks = new List<string>();

        if (filterLoad)
        {
            // A pending name from SetCustomName is saved to the custom list once and then reset,
            // so a second call does not add it again.
            if (customNameTemp != "")
            {
                AddCustomName(customNameTemp);
                customNameTemp = "";
            }

            // The pools are filled from a Copy of filterWordBank rather than from the filter bank
            // itself.
            WordBank fw = filterWordBank.Copy();

            pooledUniques.AddRange(fw.uniques);
            pooledAlphas.AddRange(fw.alphagrams);
            pooledBacks.AddRange(fw.backHooks);
            pooledFronts.AddRange(fw.frontHooks);
            pooledWords.AddRange(fw.anagrams);
            pooledCounts.AddRange(fw.uniqueCounts);
            pooledInnerBacks.AddRange(fw.innerBacks);
            pooledInnerFronts.AddRange(fw.innerFronts);
        }
        else
        {
            int i;
            switch (wordListCode)
            {
                // The *_EVEN codes pool a whole word length by concatenating every bank from its
                // *_1000 code up to its last code.
                case SEVENS_EVEN:
                case EIGHTS_EVEN:
                case NINES_EVEN:
                case SIXES_EVEN:
                case FIVES_EVEN:
                case FOURS_EVEN:

                    int start;
                    int stop;
                    if (wordListCode == SEVENS_EVEN)
                    {
                        start = SEVENS_1000;
                        stop = SEVENS_34171;
                    }
                    else if (wordListCode == NINES_EVEN)
                    {
                        start = NINES_1000;
                        stop = NINES_42294;
                    }
                    else if (wordListCode == SIXES_EVEN)
                    {
                        start = SIXES_1000;
                        stop = SIXES_22938;
                    }
                    else if (wordListCode == FIVES_EVEN)
                    {
                        start = FIVES_1000;
                        stop = FIVES_12917;
                    }
                    else if (wordListCode == FOURS_EVEN)
                    {
                        start = FOURS_1000;
                        stop = FOURS_5625;
                    }
                    else
                    {
                        start = EIGHTS_1000;
                        stop = EIGHTS_41883;
                    }

                    // The loop assumes the codes from start to stop are consecutive indices into
                    // wordBanks, and that each of those banks is already loaded. Nothing here
                    // calls CompileBank for them, so a null entry throws NullReferenceException.
                    for (i = start; i <= stop; i++)
                    {
                        pooledUniques.AddRange(wordBanks[i].uniques);
                        pooledAlphas.AddRange(wordBanks[i].alphagrams);
                        pooledBacks.AddRange(wordBanks[i].backHooks);
                        pooledFronts.AddRange(wordBanks[i].frontHooks);
                        pooledWords.AddRange(wordBanks[i].anagrams);
                        pooledCounts.AddRange(wordBanks[i].uniqueCounts);
                        pooledInnerBacks.AddRange(wordBanks[i].innerBacks);
                        pooledInnerFronts.AddRange(wordBanks[i].innerFronts);
                    }
                    break;
                default:

                    // A single list is compiled first so that wordBanks[wordListCode] is filled
                    // before it is read.
                    CompileBank(wordListCode);
                    WordBank listBank = wordBanks[wordListCode];                   
                    // When a plain cardbox is active (index above -1), it is initialised from the
                    // same bank that feeds the pools.
                    if (activeCardbox > -1)
                    {
                        cardboxes[activeCardbox].Init(listBank);
                    }


                    pooledUniques.AddRange(listBank.uniques);
                    pooledAlphas.AddRange(listBank.alphagrams);
                    pooledBacks.AddRange(listBank.backHooks);
                    pooledFronts.AddRange(listBank.frontHooks);
                    pooledWords.AddRange(listBank.anagrams);
                    pooledCounts.AddRange(listBank.uniqueCounts);
                    pooledInnerBacks.AddRange(listBank.innerBacks);
                    pooledInnerFronts.AddRange(listBank.innerFronts);



                    break;
            }

        }

        // mmLink and this are passed along with the pools. The pools are handed over by reference,
        // so the CardboxPlus holds the same lists that are stored in Saver's pooled fields.
        return new CardboxPlus(mmLink, this, "Temp", pooledWords, pooledUniques, pooledCounts, pooledFronts, pooledBacks, pooledInnerFronts, pooledInnerBacks);

    }

    /// <summary>
    /// Only stores the name. Nothing in this method saves or renames anything.
    /// </summary>
    public void SetCardboxPlusName(string s)
    {
        cardboxPlusSaveName = s;
    }

    /// <summary>
    /// Installs an already prepared CardboxPlus and its question sets as the running quiz. The same
    /// object is stored in both cardboxPlusActive and cboxplus. The question list and arrays are
    /// kept by reference, so the caller's later changes to them are seen here.
    /// </summary>
    public void PreparePoolsPrep(CardboxPlus cboxplusT, List<CardboxQuestion> allQnsT, List<CardboxQuestion>[] tieredQnsT, int[] qnCountsT)
	{
        cardboxPlusQuizActive = true;
        cardboxPlusActive = cboxplusT;
        cboxplus = cboxplusT;
        allQns = allQnsT;
        tieredQns = tieredQnsT;
        qnCounts = qnCountsT;
	}

}
