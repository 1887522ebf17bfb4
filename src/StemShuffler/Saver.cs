using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public partial class Saver : MonoBehaviour
{
    public int GetStartProbability(int bankCode)
	{
        switch (bankCode)
        {
            case 45:
                if (dictionary == 0)
                    return 1024;
                else
                    return 1027;
            case 46:
                if (dictionary == 0)
                    return 2001;
                else return 2016;
            case 47:
                if (dictionary == 0)
                    return 3001;
                else
                    return 3004;
            case 48:
                if (dictionary == 0)
                    return 4005;
                break;
            case 49:
                if (dictionary == 0)
                    return 5005;
                break;
            case 51:
                if (dictionary == 0)
                    return 1003;
                else return 1001;
            case 52:
                if (dictionary == 0)
                    return 2036;
                else return 2079;
            case 53:
                if (dictionary == 0)
                    return 3127;
                else return 3085;
            case 54:
                if (dictionary == 0)
                    return 4060;
                else return 4005;
            case 55:
                if (dictionary == 0)
                    return 5055;
                else return 5001;
            case 56:
                if (dictionary == 0)
                    return 6030;
                else return 6008;
            case 57:
                if (dictionary == 0)
                    return 7012;
                else return 7004;
            case 58:
                if (dictionary == 0)
                    return 8060;
                else return 8051;
            case 59:
                if (dictionary == 0)
                    return 9013;
                else
                    break;

            case 60:
                if (dictionary == 0)
                    return 10016;
                else
                    break;

            case 61:
                if (dictionary == 0)
                    return 11065;
                else
                    break;

            case 62:
                if (dictionary == 0)
                    return 12002;
                else
                    break;

            case 64:
                if (dictionary == 0)
                    return 1035;
                else return 1050;
            case 65:
                if (dictionary == 0)
                    return 2034;
                else return 2018;
            case 66:
                if (dictionary == 0)
                    return 3048;
                else return 3004;
            case 67:
                if (dictionary == 0)
                    return 4032;
                else return 4018;
            case 68:
                if (dictionary == 0)
                    return 5002;
                else return 5037;
            case 69:
                if (dictionary == 0)
                    return 6005;
                else return 6038;
            case 70:
                if (dictionary == 0)
                    return 7037;
                else return 7108;
            case 71:
                if (dictionary == 0)
                    return 8023;
                else return 8001;
            case 72:
                if (dictionary == 0)
                    return 9018;
                else return 9014;
            case 73:
                if (dictionary == 0)
                    return 10026;
                else return 10039;
            case 74:
                if (dictionary == 0)
                    return 11006;
                else return 11006;
            case 75:
                if (dictionary == 0)
                    return 12023;
                else return 12002;
            case 76:
                if (dictionary == 0)
                    return 13016;
                else return 13008;
            case 77:
                if (dictionary == 0)
                    return 14004;
                else return 14004;
            case 78:
                if (dictionary == 0)
                    return 15084;
                else return 15002;
            case 79:
                if (dictionary == 0)
                    return 16007;
                else
                    break;

            case 80:
                if (dictionary == 0)
                    return 17002;
                else
                    break;

            case 81:
                if (dictionary == 0)
                    return 18037;
                else
                    break;

            case 82:
                if (dictionary == 0)
                    return 19030;
                else
                    break;

            case 83:
                if (dictionary == 0)
                    return 20001;
                else
                    break;

            case 84:
                if (dictionary == 0)
                    return 21001;
                else
                    break;

            case 85:
                if (dictionary == 0)
                    return 22004;
                else
                    break;

            case 87:
                if (dictionary == 0)
                    return 1039;
                else return 1015;
            case 88:
                if (dictionary == 0)
                    return 2062;
                else return 2057;
            case 89:
                if (dictionary == 0)
                    return 3063;
                else return 3005;
            case 90:
                if (dictionary == 0)
                    return 4007;
                else return 4008;
            case 91:
                if (dictionary == 0)
                    return 5016;
                else return 5151;
            case 92:
                if (dictionary == 0)
                    return 6004;
                else return 6006;
            case 93:
                if (dictionary == 0)
                    return 7006;
                else return 7178;
            case 94:
                if (dictionary == 0)
                    return 8004;
                else return 8001;
            case 95:
                if (dictionary == 0)
                    return 9028;
                else return 9002;
            case 96:
                if (dictionary == 0)
                    return 10100;
                else return 10181;
            case 97:
                if (dictionary == 0)
                    return 11227;
                else return 11025;
            case 98:
                if (dictionary == 0)
                    return 12045;
                else return 12027;
            case 99:
                if (dictionary == 0)
                    return 13010;
                else return 13031;
            case 100:
                if (dictionary == 0)
                    return 14001;
                else return 14031;
            case 101:
                if (dictionary == 0)
                    return 15077;
                else return 15007;
            case 102:
                if (dictionary == 0)
                    return 16011;
                else return 16020;
            case 103:
                if (dictionary == 0)
                    return 17012;
                else return 17012;
            case 104:
                if (dictionary == 0)
                    return 18126;
                else return 18006;
            case 105:
                if (dictionary == 0)
                    return 19047;
                else return 19021;
            case 106:
                if (dictionary == 0)
                    return 20057;
                else return 20023;
            case 107:
                if (dictionary == 0)
                    return 21016;
                else return 21003;
            case 108:
                if (dictionary == 0)
                    return 22029;
                else return 22002;
            case 109:
                if (dictionary == 0)
                    return 23031;
                else return 23007;
            case 110:
                if (dictionary == 0)
                    return 24013;
                else return 24002;
            case 111:
                if (dictionary == 0)
                    return 25068;
                else
                    break;

            case 112:
                if (dictionary == 0)
                    return 26009;
                else
                    break;

            case 113:
                if (dictionary == 0)
                    return 27011;
                else
                    break;

            case 114:
                if (dictionary == 0)
                    return 28066;
                else
                    break;

            case 115:
                if (dictionary == 0)
                    return 29020;
                else
                    break;

            case 116:
                if (dictionary == 0)
                    return 30042;
                else
                    break;

            case 117:
                if (dictionary == 0)
                    return 31008;
                else
                    break;

            case 118:
                if (dictionary == 0)
                    return 32003;
                else
                    break;

            case 119:
                if (dictionary == 0)
                    return 33001;
                else
                    break;

            case 121:
                if (dictionary == 0)
                    return 1013;
                else return 1080;
            case 122:
                if (dictionary == 0)
                    return 2013;
                else return 2012;
            case 123:
                if (dictionary == 0)
                    return 3021;
                else return 3158;
            case 124:
                if (dictionary == 0)
                    return 4110;
                else return 4168;
            case 125:
                if (dictionary == 0)
                    return 5023;
                else return 5002;
            case 126:
                if (dictionary == 0)
                    return 6017;
                else return 6020;
            case 127:
                if (dictionary == 0)
                    return 7016;
                else return 7005;
            case 128:
                if (dictionary == 0)
                    return 8017;
                else return 8036;
            case 129:
                if (dictionary == 0)
                    return 9003;
                else return 9143;
            case 130:
                if (dictionary == 0)
                    return 10012;
                else return 10003;
            case 131:
                if (dictionary == 0)
                    return 11004;
                else return 11014;
            case 132:
                if (dictionary == 0)
                    return 12051;
                else return 12001;
            case 133:
                if (dictionary == 0)
                    return 13004;
                else return 13023;
            case 134:
                if (dictionary == 0)
                    return 14022;
                else return 14020;
            case 135:
                if (dictionary == 0)
                    return 15010;
                else return 15003;
            case 136:
                if (dictionary == 0)
                    return 16070;
                else return 16016;
            case 137:
                if (dictionary == 0)
                    return 17006;
                else return 17002;
            case 138:
                if (dictionary == 0)
                    return 18038;
                else return 18006;
            case 139:
                if (dictionary == 0)
                    return 19009;
                else return 19001;
            case 140:
                if (dictionary == 0)
                    return 20015;
                else return 20003;
            case 141:
                if (dictionary == 0)
                    return 21021;
                else return 21001;
            case 142:
                if (dictionary == 0)
                    return 22002;
                else return 22008;
            case 143:
                if (dictionary == 0)
                    return 23002;
                else return 23001;
            case 144:
                if (dictionary == 0)
                    return 24011;
                else return 24008;
            case 145:
                if (dictionary == 0)
                    return 25009;
                else return 25002;
            case 146:
                if (dictionary == 0)
                    return 26012;
                else return 26002;
            case 147:
                if (dictionary == 0)
                    return 27026;
                else return 27012;
            case 148:
                if (dictionary == 0)
                    return 28073;
                else return 28001;
            case 149:
                if (dictionary == 0)
                    return 29002;
                else return 29002;
            case 150:
                if (dictionary == 0)
                    return 30019;
                else return 30010;
            case 151:
                if (dictionary == 0)
                    return 31021;
                else
                    break;

            case 152:
                if (dictionary == 0)
                    return 32003;
                else
                    break;

            case 153:
                if (dictionary == 0)
                    return 33002;
                else
                    break;

            case 154:
                if (dictionary == 0)
                    return 34016;
                else
                    break;

            case 155:
                if (dictionary == 0)
                    return 35009;
                else
                    break;

            case 156:
                if (dictionary == 0)
                    return 36013;
                else
                    break;

            case 157:
                if (dictionary == 0)
                    return 37001;
                else
                    break;

            case 158:
                if (dictionary == 0)
                    return 38023;
                else
                    break;

            case 159:
                if (dictionary == 0)
                    return 39005;
                else
                    break;

            case 160:
                if (dictionary == 0)
                    return 40004;
                else
                    break;

            case 161:
                if (dictionary == 0)
                    return 41001;
                else
                    break;

            case 163:
                if (dictionary == 0)
                    return 1010;
                else return 1013;
            case 164:
                if (dictionary == 0)
                    return 2019;
                else return 2007;
            case 165:
                if (dictionary == 0)
                    return 3043;
                else return 3005;
            case 166:
                if (dictionary == 0)
                    return 4029;
                else return 4005;
            case 167:
                if (dictionary == 0)
                    return 5003;
                else return 5002;
            case 168:
                if (dictionary == 0)
                    return 6002;
                else return 6002;
            case 169:
                if (dictionary == 0)
                    return 7014;
                else return 7005;
            case 170:
                if (dictionary == 0)
                    return 8004;
                else return 8012;
            case 171:
                if (dictionary == 0)
                    return 9001;
                else return 9001;
            case 172:
                if (dictionary == 0)
                    return 10014;
                else return 10003;
            case 173:
                if (dictionary == 0)
                    return 11006;
                else return 11011;
            case 174:
                if (dictionary == 0)
                    return 12018;
                else return 12009;
            case 175:
                if (dictionary == 0)
                    return 13003;
                else return 13001;
            case 176:
                if (dictionary == 0)
                    return 14003;
                else return 14005;
            case 177:
                if (dictionary == 0)
                    return 15004;
                else return 15001;
            case 178:
                if (dictionary == 0)
                    return 16005;
                else return 16027;
            case 179:
                if (dictionary == 0)
                    return 17029;
                else return 17001;
            case 180:
                if (dictionary == 0)
                    return 18006;
                else return 18011;
            case 181:
                if (dictionary == 0)
                    return 19004;
                else return 19001;
            case 182:
                if (dictionary == 0)
                    return 20101;
                else return 20012;
            case 183:
                if (dictionary == 0)
                    return 21038;
                else return 21002;
            case 184:
                if (dictionary == 0)
                    return 22029;
                else return 22002;
            case 185:
                if (dictionary == 0)
                    return 23003;
                else return 23002;
            case 186:
                if (dictionary == 0)
                    return 24006;
                else return 24015;
            case 187:
                if (dictionary == 0)
                    return 25002;
                else return 25010;
            case 188:
                if (dictionary == 0)
                    return 26021;
                else return 26003;
            case 189:
                if (dictionary == 0)
                    return 27003;
                else return 27004;
            case 190:
                if (dictionary == 0)
                    return 28001;
                else return 28004;
            case 191:
                if (dictionary == 0)
                    return 29006;
                else return 29001;
            case 192:
                if (dictionary == 0)
                    return 30001;
                else return 30002;
            case 193:
                if (dictionary == 0)
                    return 31012;
                else
                    break;

            case 194:
                if (dictionary == 0)
                    return 32001;
                else
                    break;

            case 195:
                if (dictionary == 0)
                    return 33001;
                else
                    break;

            case 196:
                if (dictionary == 0)
                    return 34001;
                else
                    break;

            case 197:
                if (dictionary == 0)
                    return 35004;
                else
                    break;

            case 198:
                if (dictionary == 0)
                    return 36001;
                else
                    break;

            case 199:
                if (dictionary == 0)
                    return 37001;
                else
                    break;

            case 200:
                if (dictionary == 0)
                    return 38001;
                else
                    break;

            case 201:
                if (dictionary == 0)
                    return 39001;
                else
                    break;

            case 202:
                if (dictionary == 0)
                    return 40001;
                else
                    break;

            case 203:
                if (dictionary == 0)
                    return 41001;
                else
                    break;

            default:
                return 0;
        }
        return 0;
    }

    public string GetTimeStamp()
    {
        string d = DateTime.Now.ToShortDateString();
        if(d.Length > 8)
        {
            d = d.Remove(d.Length - 4, 2);
        }

        string t = DateTime.Now.ToShortTimeString();
        if(t.Substring(t.Length - 2, 2) == "AM")
        {
            if(t.Length > 3) { t = t.Remove(t.Length - 3, 3); }
        }
        else if(t.Substring(t.Length - 2, 2) == "PM")
        {
            if(t.Length > 6)
            {
                string k = t.Remove(t.Length - 6, 6);
                if(MethodLib.Strip(k, "0123456789").Length > 0)
                {
                    int w = int.Parse(k);
                    w += FOURS_RANDOM;
                    k = w.ToString() + t.Substring(t.Length - 6, 3);
                    t = k;
                }
            }
        }
        else
        {
            if(t.Length > 5) { t = t.Remove(t.Length - 3, 3); }
        }

        return d + " " + t;
    }

    public void AddSavedQuiz(string filename)
    {
        if (savedQuizzes == null) { savedQuizzes = new List<string>(); savedQuizTimestamps = new List<string>(); }

        int i = savedQuizzes.IndexOf(filename);
        if(i < 0) { savedQuizzes.Add(filename); }
        if(i < 0)
        {
            savedQuizTimestamps.Add(GetTimeStamp());
        }
        else
        {
            savedQuizTimestamps[i] = GetTimeStamp();
        }

        SaveQuizzes();
    }

    public void DeleteSavedQuiz(int ind)
    {
        string f = Application.persistentDataPath + SAVED_QUIZ_FILE + savedQuizzes[ind] + ".txt";
        if (File.Exists(f))
        {
            if (deleteSetting == 1)
            {
                File.Delete(f);
            }
        }
        savedQuizzes.RemoveAt(ind);
        savedQuizTimestamps.RemoveAt(ind);
        SaveQuizzes();
    }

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

    public void DeleteSavedQuiz(string name)
	{
        int i = savedQuizzes.IndexOf(name);
        if (i > -1)
        {
            DeleteSavedQuiz(i);
        }
	}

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

    public void PingPurchaseComplete(int status)
    {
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

    public void SetProductPrice(decimal val, string str)
    {
        purchaseValue = (float)val;
        purchaseString = str;
        GameObject g = GameObject.Find("Main Menu");
        if (g != null)
        {
            g.GetComponent<MainMenu>().PingPrice(str);
        }
    }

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

    public void NullifyCardboxPlus()
	{
        cardboxPlusQuizActive = false;
        cardboxPlusActive = null;
        cardboxBankCreation = false;
        cardboxPlusCreation = false;
    }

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

    public void SetDictionary(int dict)
	{
		if(dict != dictionary)
		{
            wordBankStatus = new int[numListCodes];
            wordBanks = new WordBank[numListCodes];

            if(dict == 0)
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

    public void AddCustomName(string name)
    {
        customSaveFiles.Add(name);
        SaveCustoms();
    }

    public List<string> GetCustomNames()
    {
        return customSaveFiles;
    }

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

    public void SetHangtimeSetting(string ht)
    {
        float w = 0.00f;
        ht = MethodLib.ValidateFloat(ht);
        if (ht.Length > 0)
        {
            w = float.Parse(ht);
            if (w < 0.10f) { w = 0.10f; }
            else if (w > 5.00f) { w = 5.00f; }
            wordHangtimeSetting = w;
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

    public void SetScreenRotateSetting(int s)
	{
        screenRotateSetting = s;
        SyncScreenRotationSetting();
	}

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

    public void SetAutosaveSetting(string auto)
	{
        int a = autosaveSetting;
        auto = MethodLib.Strip(auto, "0123456789");
        if (auto.Length > 0)
        {
            a = int.Parse(auto);

            if (a < 5) { a = 5; }
            else if (a > FIVES_1000) { a = FIVES_1000; }
        }

        autosaveSetting = a;
    }

    public int GetDeleteSetting()
    {
        return deleteSetting;
    }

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

    public CardboxPlus PreparePoolsForCardboxPlus()
	{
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
            if (customNameTemp != "")
            {
                AddCustomName(customNameTemp);
                customNameTemp = "";
            }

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
                case 1:
                case 3:
                case 5:
                case 7:
                case 9:
                case 11:

                    int start;
                    int stop;
                    if (wordListCode == 1)
                    {
                        start = SEVENS_1000;
                        stop = SEVENS_34171;
                    }
                    else if (wordListCode == 5)
                    {
                        start = NINES_1000;
                        stop = NINES_42294;
                    }
                    else if (wordListCode == 7)
                    {
                        start = SIXES_1000;
                        stop = SIXES_22938;
                    }
                    else if (wordListCode == 9)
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

                    CompileBank(wordListCode);
                    WordBank w = wordBanks[wordListCode];                   
                    if (activeCardbox > -1)
                    {
                        cardboxes[activeCardbox].Init(w);
                    }


                    pooledUniques.AddRange(w.uniques);
                    pooledAlphas.AddRange(w.alphagrams);
                    pooledBacks.AddRange(w.backHooks);
                    pooledFronts.AddRange(w.frontHooks);
                    pooledWords.AddRange(w.anagrams);
                    pooledCounts.AddRange(w.uniqueCounts);
                    pooledInnerBacks.AddRange(w.innerBacks);
                    pooledInnerFronts.AddRange(w.innerFronts);



                    break;
            }

        }

        return new CardboxPlus(mmLink, this, "Temp", pooledWords, pooledUniques, pooledCounts, pooledFronts, pooledBacks, pooledInnerFronts, pooledInnerBacks);

    }

    public void SetCardboxPlusName(string s)
    {
        cardboxPlusSaveName = s;
    }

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
