/*
 * Loads set-clear bonus entries from the Scripts/ClearBonus XML resource and looks up the Gp bonus
 * for a given set and count. Init must run before GetBonus, which otherwise searches an empty list
 * and returns 0.
 */
using System;
using System.Collections;
using UnityEngine;

public struct ClearBonusData
{
    public int m_iId;           // 고유아이디
    public int m_iSet;          // 세트
    public int m_iCount;        // 숫자
    public int m_iGp;           // Gp

    public ClearBonusData(int iId, int iSet, int iCount, int iGp)
    {
        m_iId = iId;
        m_iSet = iSet;
        m_iCount = iCount;
        m_iGp = iGp;
    }
}

public class ClearBonusScritp 
{
    /// <summary>
    /// Holds boxed ClearBonusData values in file order and is filled only by LoadClearBonus.
    /// </summary>
    private ArrayList m_arrClearBonusData = new ArrayList();

    public ClearBonusScritp()
    {
    }

    public void Init()
    {
        LoadClearBonus();

    }

    private void LoadClearBonus()
    {
        // If the resource is missing, the cast yields null and reading asset.text throws
        // NullReferenceException.
        TextAsset asset = (TextAsset)Resources.Load("Scripts/ClearBonus");
        string strText = asset.text;
        TinyXmlReader tinyXmlReader = new TinyXmlReader(strText);

        while (tinyXmlReader.Read())
        {
            if (tinyXmlReader.tagName == "ClearBonus" && tinyXmlReader.isOpeningTag)
            {
                ClearBonusData cbdata = new ClearBonusData();

                // Child tags fill the fields until this Read call returns false. A tag absent from
                // an entry leaves its field at 0, and non-numeric content makes Convert.ToInt32
                // throw FormatException.
                while (tinyXmlReader.Read("ClearBonus"))
                {
                    if (tinyXmlReader.tagName == "Id" && tinyXmlReader.isOpeningTag)
                        cbdata.m_iId = Convert.ToInt32(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Set" && tinyXmlReader.isOpeningTag)
                        cbdata.m_iSet = Convert.ToInt32(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Count" && tinyXmlReader.isOpeningTag)
                        cbdata.m_iCount = Convert.ToInt32(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Gp" && tinyXmlReader.isOpeningTag)
                        cbdata.m_iGp = Convert.ToInt32(tinyXmlReader.content);
                }
                
                m_arrClearBonusData.Add(cbdata);
            }
        }
    }

    /// <summary>
    /// Linear scan in which the first entry matching both set and count wins, so later duplicates
    /// are never returned; no match gives 0.
    /// </summary>
    public int GetBonus(int iSet, int iCount)
    {
        for (int i = 0; i < m_arrClearBonusData.Count; i++)
        {
            ClearBonusData cdata = (ClearBonusData)m_arrClearBonusData[i];

            if (cdata.m_iSet == iSet && cdata.m_iCount == iCount)
                return cdata.m_iGp;
        }

        return 0;
    }
}
