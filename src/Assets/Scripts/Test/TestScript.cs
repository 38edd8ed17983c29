/*
 * Writes a report of zombie stats per stage to Contain.txt when the object wakes. For each of 5
 * sets and 30 stages it loads the stage XML from Resources, collects the distinct group and id
 * pairs of its Zombie entries, loads the matching test zombie prefab and writes its energy, speed,
 * attack and move values. LoadScoreScript builds a second report that counts zombies per stage and
 * writes a computed score and GP bonus to date.txt.
 */
using UnityEngine;
using System;
using System.Collections;

/***********************************
        Test script for test
***********************************/
public class TestScript : MonoBehaviour
{
    /// <summary>
    /// Zombie count for the current stage; reset to zero before each stage and incremented by
    /// ReadScoreXml.
    /// </summary>
    int m_iZombieCount;


    void Awake()
    {
        LoadContainZombie();
    }

    void TestHellWave()
    {
    }


    //set are the level of zombies
    void LoadContainZombie()
    {
        // The relative path is resolved against the process working directory; the writer is
        // closed only after all 150 stages.
        System.IO.TextWriter tw = new System.IO.StreamWriter("Contain.txt");

        //verify number of set
        for (int j = 0; j < 5; j++)
        {
            //verify number of stage
            for (int i = 0; i < 30; i++)
            {
                m_iZombieCount = 0;

                //initialize info
                int iCurrentSet = j + 1;
                int iCurrentCutoff = i + 1;

                //change file name
                string tSet = (iCurrentSet.ToString());
                // Example: set 3, stage 7 reads Scripts/Game/Set3/Stage7 from Resources; a missing
                // asset makes the cast give null and the text access throw.
                string tFileName = "Scripts/Game/Set" + tSet + "/Stage" + iCurrentCutoff;
                string tView = ("Set: " + iCurrentSet + " Stage: " + iCurrentCutoff);
                tw.WriteLine(tView);

                //read xml
                ReadContainXml(tw, tFileName);


                int iCutoff = iCurrentCutoff;
                iCutoff = iCutoff + (iCurrentSet - 1) * 30;
            }
        }
        tw.Close();
    }

    // read the level of zombies
    void ReadContainXml(System.IO.TextWriter tw, string strFileName, int iReadCount = 0)
    {
        ArrayList arrFind = new ArrayList();
        ArrayList arrList = new ArrayList();

        TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
        string text = textAsset.text;
        TinyXmlReader xmlReader = new TinyXmlReader(text);


        //read xml
        while (xmlReader.Read())
        {
            //looking for zombie
            if (xmlReader.tagName == "Zombie" && xmlReader.isOpeningTag)
            {
                //group and index number of Zombie
                int iGroup = 0;
                // A value of 0 stays when a Zombie element has no group or id child.
                int iIndexNum = 0;

                string tEquarl = "";

                //looking for child of Zombie
                while (xmlReader.Read("Zombie"))
                {
                    //group
                    if (xmlReader.tagName == "group" && xmlReader.isOpeningTag)
                    {
                        // Convert.ToInt32 throws on content that is not a number.
                        iGroup = System.Convert.ToInt32(xmlReader.content);
                    }

                    //specific index of a Zombie in its group
                    if (xmlReader.tagName == "id" && xmlReader.isOpeningTag)
                    {
                        iIndexNum = System.Convert.ToInt32(xmlReader.content);
                    }
                }

                // Deduplication key, e.g. group 2 id 5 gives "group:2 Index:5"; a zombie listed
                // several times in a stage is reported once.
                tEquarl = "group:" + iGroup + " Index:" + iIndexNum;


                //create zombie list
                //check overlapping
                if (false == arrFind.Contains(tEquarl))
                {
                    //insert list
                    arrFind.Add(tEquarl);


                    //equipment zombie speed
                    float fSpeed = 0;
                    //zombie IQ
                    int iIQ = 0;


                    //loading zombie
                    string tZombie = "Game/ZombieTest/Group" + iGroup + "/Zombie" + iIndexNum;
                    // Path follows the key, e.g. Game/ZombieTest/Group2/Zombie5; the prefab must
                    // carry a ZombieScript.
                    GameObject tZombieObj = (GameObject)Resources.Load(tZombie);
                    ZombieScript tZombieScript = tZombieObj.GetComponent<ZombieScript>();

                    string tView = tEquarl + " Enegy:" + tZombieScript.Energy
                        + " Speed:" + tZombieScript.m_fTempSpeed
                        + " Attack:" + tZombieScript.m_fAttackDamage
                        + " Move:" + tZombieScript.m_iTempMove;

                    // arrList gets an entry exactly when arrFind does, so both lists share indices
                    // in the print loop below.
                    arrList.Add(tView);
                }
            }
        }




        //print arrList string
        for (int iNum = 0; iNum < arrFind.Count; iNum++)
        {
            Debug.Log((string)arrList[iNum]);
            tw.WriteLine((string)arrList[iNum]);
        }
    }



    //score test
    void LoadScoreScript()
    {
        System.IO.TextWriter tw = new System.IO.StreamWriter("date.txt");

        //verify number of set
        for (int j = 0; j < 5; j++)
        {
            //verify number of stage
            for (int i = 0; i < 30; i++)
            {
                m_iZombieCount = 0;

                //initialize info
                int iCurrentSet = j + 1;
                int iCurrentCutoff = i + 1;

                //change file name
                string tSet = (iCurrentSet.ToString());
                string tFileName = "Scripts/Game/Set" + tSet + "/Stage" + iCurrentCutoff;

                //read xml
                ReadScoreXml(tFileName);

                int iCutoff = iCurrentCutoff;
                // Global stage number: set 2 stage 5 gives 5 + 30 = 35.
                iCutoff = iCutoff + (iCurrentSet - 1) * 30;
                int iScore = ResultManagerScript.CalculateScore(m_iZombieCount, m_iZombieCount,
                        m_iZombieCount - 1, 0.0f, 1.0f, iCutoff);


                Debug.Log("Set: " + iCurrentSet + " Stage: " + iCurrentCutoff + "sCORE:" + iScore);

                // GP bonus is 1% of the score, truncated: a score of 1234 gives 12.
                int iGpPlus = (int)(iScore * 0.01f);

                string tT = " Stage:" + iCutoff + " Zombie:" + m_iZombieCount
                    + " Score:" + iScore + " GpPlus: " + iGpPlus;

                tw.WriteLine(tT);
            }
        }
        tw.Close();
    }


    //점수 테스트
    void ReadScoreXml(string strFileName, int iReadCount = 0)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
        string text = textAsset.text;
        TinyXmlReader xmlReader = new TinyXmlReader(text);


        //read xml
        while (xmlReader.Read())
        {
            //looking for zombie
            if (xmlReader.tagName == "Zombie" && xmlReader.isOpeningTag)
            {
                // Counts every opening Zombie tag, duplicates included, unlike ReadContainXml.
                m_iZombieCount++;
            }
        }
    }


    void Update()
    {
    }
}
