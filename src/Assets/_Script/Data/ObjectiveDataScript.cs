/*
 * Reads objectives from the Objective XML resource into a fixed grid of 5 sets by 4 groups, where
 * each cell is a list of ObjectiveData, and tracks which group is current in each set. The
 * constructor builds the empty grid, fills it from XML, then works out the current groups from
 * completion flags kept in PlayerPrefs. LoadObjectiveData can be called again after objectives
 * change to move a set on. Callers read one group's list with GetArrayObjective, the whole grid
 * with TotalObjective and the current index with GetCurrentGroupNum.
 */
using UnityEngine;
using System.Collections;


public struct ObjectiveData	//Data Structure
{
	public int iSet;
	public int iGroup;
	public int iId;
	public int iKind;
	public bool bAlwaysCheck;
	public int iValue1;
	public int iValue2;
	public int iExp;
	public int iGp;


	/// <summary>
	/// Builds a lowercase-prefixed string from set, group and id, e.g. set 2, group 1, id 3 gives
	/// "objective2_1_3".
	/// </summary>
	public string AddressStr
	{
		get
		{
			return "objective" + iSet.ToString() + "_" + iGroup.ToString() + "_" + iId.ToString();
		}
	}

	/// <summary>
	/// Completion is stored in PlayerPrefs under "Objective{set}_{group}_{id}", e.g.
	/// "Objective2_1_3". Any positive value reads as done, and setting writes 1 or 0.
	/// </summary>
	public bool Success
	{
		get
		{
			string strDataId = "Objective" + iSet.ToString() + "_" + iGroup.ToString() + "_" + iId.ToString();
			if(0 < PlayerPrefs.GetInt(strDataId, 0))
			{
				return true;
			}
			
			return false;
		}
		
		set
		{
			string strDataId = "Objective" + iSet.ToString() + "_" + iGroup.ToString() + "_" + iId.ToString();
			if(false == value)
			{
				PlayerPrefs.SetInt(strDataId, 0);
			}
			else
			{
				PlayerPrefs.SetInt(strDataId, 1);
			}
		}
	}
}





public class ObjectiveDataScript
{
	public const int MAX_SET = 5;
	public const int MAX_GROUP = 4;

	private ArrayList[] m_arrObjectiveDataList = new ArrayList[MAX_SET];
	private int[] m_arrSetGroupCount = new int[MAX_SET];


	public ObjectiveDataScript()
	{
		Load();
	}

	/// <summary>
	/// 목표과제 데이터를 읽고, 저장된 목표과제 정보를 읽음.
	/// </summary>
	private void Load()
	{
		//Set별로 Group 리스트를 MAX_GROUP개 생성.
		for (int i = 0; i < MAX_SET; i++)
		{
			// Grid cells must exist before ReadObjectiveData, which indexes them directly by set
			// and group.
			m_arrSetGroupCount[i] = 0;
			ArrayList arr = m_arrObjectiveDataList[i];

			arr = new ArrayList ();
			for (int j = 0; j < MAX_GROUP; ++j)
			{
				arr.Add (new ArrayList ());
			}
			m_arrObjectiveDataList[i] = arr;
		}

		ReadObjectiveData ();


		LoadObjectiveData ();
	}

	/// <summary>
	/// Set별로 아직 모두 성공하지 못한 첫 Group을 현재 Group으로 설정.
	/// </summary>
	public void LoadObjectiveData()
	{
		// For each set, scans the groups in order and stops checking at the first group that holds
		// an unfinished objective, which becomes the current group. Empty groups and fully
		// finished groups are passed over. If every group is finished, the stored value for the
		// set is left as it was, which is 0 after construction.
		for(int i = 0; i < MAX_SET; ++i)
		{
			bool bNextSet = true;

			//Set의 Group 배열.
			ArrayList arr = m_arrObjectiveDataList[i];

			//Group 순회.
			for(int j = 0; j < arr.Count; ++j)
			{
				if(bNextSet)
				{
					//Group의 목표과제 리스트.
					ArrayList arrList = (ArrayList)arr[j];

					//Group의 목표과제 성공 여부 확인.
					for(int k = 0; k < arrList.Count; ++k)
					{
						// 하나라도 다음 단계에 안왔다면
						if(false==((ObjectiveData)arrList[k]).Success)
						{
							bNextSet = false;
						}
					}

					//성공하지 못한 목표과제가 있으면 현재 Group으로 설정.
					if(false == bNextSet)
					{
						m_arrSetGroupCount[i] = j;
					}
				}
			}
		}
	}

	public ArrayList GetArrayObjective( int iSet, int iGroup = -1 )
	{
		//iGroup이 -1이면 현재 Group의 목표과제를 반환.
		ArrayList arr = m_arrObjectiveDataList[iSet];
		// With the default -1 the set's current group is returned. Otherwise iGroup must be 0 to 3
		// and iSet 0 to 4.
		if(-1 == iGroup)
		{
			return (ArrayList)arr[m_arrSetGroupCount[iSet]];
		}		
		return (ArrayList)arr[iGroup];
	}

	/// <summary>
	/// Totals the objective.
	/// 全Setの目標課題を取得。
	/// </summary>
	/// <returns>The objective.</returns>
	public ArrayList[] TotalObjective()
	{
		return m_arrObjectiveDataList;
	}

	/// <summary>
	/// Gets the number of the current group.
	/// </summary>
	/// <returns>The current group number.</returns>
	/// <param name="iSet">Set index.</param>
	public int GetCurrentGroupNum(int iSet)
	{
		return m_arrSetGroupCount[iSet];
	}


	/// <summary>
	/// Reads the objective data.
	/// </summary>
	private void ReadObjectiveData()
	{
		//Extract text objective data.
		TextAsset textAsset = (TextAsset)Resources.Load ("Scripts/Objective");
		string strXML = textAsset.text;
		TinyXmlReader xml = new TinyXmlReader (strXML);
		while (xml.Read ())
		{
			if(xml.tagName == "Objective" && xml.isOpeningTag)
			{
				ObjectiveData tempObjectiveData = new ObjectiveData();

				while (xml.Read("Objective")) {

					//Objective data extraction.
					if(xml.tagName == "set" && xml.isOpeningTag)
					{
						tempObjectiveData.iSet = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "group" && xml.isOpeningTag)
					{
						tempObjectiveData.iGroup = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "id" && xml.isOpeningTag)
					{
						tempObjectiveData.iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "kind" && xml.isOpeningTag)
					{
						tempObjectiveData.iKind = System.Convert.ToInt32(xml.content);
					}
					// Any nonzero alwaycheck value counts as true.
					if(xml.tagName == "alwaycheck" && xml.isOpeningTag)
					{
						if(System.Convert.ToInt32(xml.content) == 0)
						{
							tempObjectiveData.bAlwaysCheck = false;
						}
						else
						{
							tempObjectiveData.bAlwaysCheck = true;
						}
					}
					if(xml.tagName == "value1" && xml.isOpeningTag)
					{
						tempObjectiveData.iValue1 = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "value2" && xml.isOpeningTag)
					{
						tempObjectiveData.iValue2 = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "exp" && xml.isOpeningTag)
					{
						tempObjectiveData.iExp = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "gp" && xml.isOpeningTag)
					{
						tempObjectiveData.iGp = System.Convert.ToInt32(xml.content);
					}
				}
				// Set and group in the XML are 1-based. Set must be 1 to 5 and group 1 to 4, or
				// the indexing throws. Objectives are appended to their cell in file order.
				int iSet = tempObjectiveData.iSet - 1;
				int iGroup = tempObjectiveData.iGroup - 1;
				ArrayList arr = m_arrObjectiveDataList[iSet];
				ArrayList arrList = (ArrayList)arr[iGroup];
				if(null == arrList)
				{
					arrList = new ArrayList();
				}

				arrList.Add(tempObjectiveData);
				arr[iGroup] = arrList;
				m_arrObjectiveDataList[iSet] = arr;
			}
		}
	}
}
