/*
 * Applies inspector test settings when the scene wakes: it can wipe all PlayerPrefs, can force the
 * current set and stage, and marks chosen objectives complete. It then calls LoadObjectiveData.
 */
using UnityEngine;
using System.Collections;

public class ResultObjectiveScript : MonoBehaviour {
	
	public bool m_bEraser;
	
	public bool m_bStage;
	
	public bool[] m_arrSet1;
	public bool[] m_arrSet2;
	public bool[] m_arrSet3;
	public bool[] m_arrSet4;
	public bool[] m_arrSet5;
	
	public int m_iSet = 1;
	public int m_iStage = 1;

	// Use this for initialization
	void Start () {
	}
	
	void Awake () {
		
		if (m_bEraser)
		{
			PlayerPrefs.DeleteAll();
		}
		
		if (m_bStage)
		{
			GameManager.instance.Set = m_iSet;
			GameManager.instance.Stage = m_iStage;
		}
		
		SetSuccess(m_arrSet1, 0);
		SetSuccess(m_arrSet2, 1);
		SetSuccess(m_arrSet3, 2);
		SetSuccess(m_arrSet4, 3);
		SetSuccess(m_arrSet5, 4);
		
		GameManager.instance.LoadObjectiveData();
	}
	
	/// <summary>
	/// Entry i being true in arrSet marks every objective in list i of set iSet as Success. For
	/// example, m_arrSet2[0] covers set 1, list 0.
	/// </summary>
	void SetSuccess(bool[] arrSet, int iSet)
	{
		for (int i = 0; i < arrSet.Length; i++)
		{
			if (arrSet[i])
			{
				ArrayList arrObject = GameManager.instance.GetArrayObjective(iSet, i);
				
				for (int j = 0; j < arrObject.Count; j++)
				{
					ObjectiveData Data = (ObjectiveData)arrObject[j];
						
					Data.Success = true;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
