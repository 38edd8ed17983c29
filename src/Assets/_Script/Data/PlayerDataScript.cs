/*
 * PlayerDataScript is an empty class. PlayerData exposes decal purchase flags saved under the
 * "Decal" key with PlayerPrefsX. Its getter seeds MAX_DECAL false entries on first use, then
 * returns the array read back from storage.
 */
using UnityEngine;

public class PlayerDataScript
{
	public PlayerDataScript()
	{

	}


	void Start () 
	{
	}



	void Update () 
	{
	}
}

public struct PlayerData
{
    public const int MAX_DECAL = 5;

	
	private float m_fPlayTime;
	private bool[] m_arrDecal;

	/// <summary>
	/// デカールの購入状態。
	/// </summary>
	/// <value>The ArrDecal purchase.</value>
	public bool[] ArrDecalPurchase
    {
		get
		{
			if(null==m_arrDecal)
			{
				m_arrDecal = new bool[MAX_DECAL];
			}
			if(false==PlayerPrefs.HasKey("Decal"))
            {
                for(int i = 0; i < MAX_DECAL; ++i)
				    m_arrDecal[i] = false;
				
				PlayerPrefsX.SetBoolArray("Decal", m_arrDecal);
			}

			m_arrDecal = PlayerPrefsX.GetBoolArray("Decal");
			return m_arrDecal;
		}
		set
		{
			if(null==m_arrDecal)
			{
				m_arrDecal = new bool[MAX_DECAL];
			}

			// The given array replaces the field and is saved as it is, with its own length.
			m_arrDecal = value;
			 PlayerPrefsX.SetBoolArray("Decal", m_arrDecal);
		}
	}
}
