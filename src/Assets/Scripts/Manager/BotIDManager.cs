/*
 * Tracks which bot IDs have been used and keeps that list as encrypted JSON in the persistent data
 * folder. startEngine loads the stored list. addBotIDUsedWithID appends an ID and rewrites the
 * file. getRandomBotID draws an ID from 0 up to the UI manager's maxBotID value that is not in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;

[Serializable]
public class BotIDManager : Singleton<BotIDManager>
{
    private const string BOT_FILENAME = "b_id.txt";

    [Serializable]
    public class BotIDWrapper
    {

        [Serializable]
        public class BotIDInfo
        {
            public int id = 0;

            public BotIDInfo(int botID)
            {
                id = botID;
            }
        }
        /// <summary>
        /// Entries are appended in call order and may repeat; only their count and id values are
        /// read.
        /// </summary>
        public List<BotIDInfo> botUsedIDInfoList;
        public BotIDWrapper()
        {
            botUsedIDInfoList = new List<BotIDInfo>();
        }
    }

    public BotIDWrapper botIDWrapper;

    public override void onInstanceCreated()
    {
        botIDWrapper = new BotIDWrapper();
    }

    private void OnDestroy()
    {
    }
    public void startEngine()
    {
        try
        {
            // If the file is absent, the wrapper made in onInstanceCreated stays in place.
            if (File.Exists(Application.persistentDataPath + "/" + BOT_FILENAME))
            {
                string fileData = File.ReadAllText(Application.persistentDataPath + "/" + BOT_FILENAME);
                string reconvert = EncryptionHandler.DecryptIt(fileData);
                botIDWrapper = JsonUtility.FromJson<BotIDWrapper>(reconvert);
            }
        }
        catch (FileNotFoundException)
        {
        }
    }

    void saveBotIDFile()
    {

        string json = JsonUtility.ToJson(botIDWrapper);
        string data = EncryptionHandler.EncryptIt(json);
        File.WriteAllText(Application.persistentDataPath + "/" + BOT_FILENAME, data);

    }

    public void addBotIDUsedWithID(int botID)
    {
        // Negative IDs are not recorded, including the -1 that getRandomBotID returns when no ID
        // is free.
        if (botID < 0)
            return;
        botIDWrapper.botUsedIDInfoList.Add(new BotIDWrapper.BotIDInfo(botID));
        saveBotIDFile();
    }

    public int getRandomBotID()
    {
        int totalBotID = Singleton<UIManager>.Instance.getBotData<int>(botDataRetType.maxBotID, 0);
        List<int> allBotIDs = new List<int>();
        // The bound is inclusive: a maxBotID of 4 gives the five candidates 0 to 4.
        for(int i=0; i<=totalBotID; i++)
        {
            allBotIDs.Add(i);
        }
        string jsonData = JsonUtility.ToJson(botIDWrapper);
        // Returns -1 when the used list has at least as many entries as there are candidates, for
        // example five entries against 0 to 4.
        if (allBotIDs.Count <= botIDWrapper.botUsedIDInfoList.Count)
            return -1;

        if (botIDWrapper.botUsedIDInfoList.Count > 0)
        {
            for (int i = 0; i < botIDWrapper.botUsedIDInfoList.Count; i++)
            {
                int id = botIDWrapper.botUsedIDInfoList[i].id;
                allBotIDs.Remove(id);
            }
        }
        // The int overload of Random.Range excludes its upper bound. With 1 and 3 used out of 0 to
        // 4, the index runs 0 to 2 over the list 0, 2, 4.
        int index = UnityEngine.Random.Range(0, allBotIDs.Count);
        int randomId = allBotIDs[index];


        return randomId;
    }

    /// <summary>
    /// Only the in-memory list is cleared; the file keeps the old list until addBotIDUsedWithID
    /// next saves.
    /// </summary>
    public void clearBotIDUsedList()
    {
        botIDWrapper.botUsedIDInfoList.Clear();
    }
}
