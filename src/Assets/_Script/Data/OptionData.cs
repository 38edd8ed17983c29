/*
 * Game and simulator options are saved with EncryptedPlayerPrefs, one key per property. Each
 * getter first writes the default if its key is missing and then reads the stored value, so the
 * first read also saves the default. Setters clamp numeric values to their allowed range before
 * saving, and booleans are stored as 1 or 0. The private fields only hold the last value read or
 * written, while the stored value is what getters return.
 */
using UnityEngine;

public struct OptionData
{
	//Option option 값 정의
	public const float MAX_GAME_SENSITIVITY	= 9.0f;
	public const float MAX_SIM_ROTATION	= 10.0f;
	public const float MAX_SIM_HORIZON	= 10.0f;
	public const float FIRST_SIM_ROTATION	= 1.0f;
	public const float FIRST_SIM_HORIZON 	= 1.0f;

	private float m_fSimGunRotation;
	private float m_fSimGunHorizon;
	private float m_fGameSensitivity;


	/// <summary>
	/// Defaults to 1. The setter clamps to 0 through MAX_SIM_ROTATION, e.g. 12 saves as 10 and -1
	/// saves as 0.
	/// </summary>
	public float SimRotation
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("SimRotation"))
			{
				EncryptedPlayerPrefs.SetFloat("SimRotation", FIRST_SIM_ROTATION);
			}

			m_fSimGunRotation = EncryptedPlayerPrefs.GetFloat("SimRotation", FIRST_SIM_ROTATION);
			return m_fSimGunRotation;
		}
		set
		{
			m_fSimGunRotation = value;
			if(MAX_SIM_ROTATION < m_fSimGunRotation)
			{
				m_fSimGunRotation = MAX_SIM_ROTATION;
			}
			if(0.0f > m_fSimGunRotation)
			{
				m_fSimGunRotation = 0.0f;
			}
			EncryptedPlayerPrefs.SetFloat("SimRotation", m_fSimGunRotation);
		}
	}

	//Horizon multiplier
	public float SimHorizon
	{
		// Uses the same default and 0 to 10 clamping as SimRotation, under the SimHorizon key.
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("SimHorizon"))
			{
				EncryptedPlayerPrefs.SetFloat("SimHorizon", FIRST_SIM_HORIZON);
			}
			
			m_fSimGunHorizon = EncryptedPlayerPrefs.GetFloat("SimHorizon", FIRST_SIM_HORIZON);
			return m_fSimGunHorizon;
		}
		set
		{
			m_fSimGunHorizon = value;
			if(MAX_SIM_HORIZON < m_fSimGunHorizon)
			{
				m_fSimGunHorizon = MAX_SIM_HORIZON;
			}
			if(0.0f > m_fSimGunHorizon)
			{
				m_fSimGunHorizon = 0.0f;
			}
			EncryptedPlayerPrefs.SetFloat("SimHorizon", m_fSimGunHorizon);
		}
	}

	//Simulator device vibration. default false
	public bool SimVibration
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("SimVibration"))
			{
				EncryptedPlayerPrefs.SetInt("SimVibration", 0);
			}
			
			// Only a stored 1 reads as true; any other integer reads as false.
			if(1==EncryptedPlayerPrefs.GetInt("SimVibration", 0))
			{
				return true;
			}
			return false;
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("SimVibration", (true==value) ? 1 : 0);
		}
	}

	//Shake the simulation screen default true
	public bool SimShake
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("SimShake"))
			{
				EncryptedPlayerPrefs.SetInt("SimShake", 1);
			}
			
			if(1==EncryptedPlayerPrefs.GetInt("SimShake", 0))
			{
				return true;
			}
			return false;
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("SimShake", (true==value) ? 1 : 0);
		}
	}

	/// <summary>
	/// Defaults to 4.5 when unset. The setter clamps to 1 through 9, e.g. 0.5 saves as 1.
	/// </summary>
	public float GameSensitivity
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("Sensitivity"))
			{
				m_fGameSensitivity = 4.5f;
				EncryptedPlayerPrefs.SetFloat("Sensitivity", m_fGameSensitivity);
			}

			m_fGameSensitivity = EncryptedPlayerPrefs.GetFloat("Sensitivity", 4.5f);
			return m_fGameSensitivity;
		}
		set
		{
			m_fGameSensitivity = value;
			if(9.0f < m_fGameSensitivity)
			{
				m_fGameSensitivity = 9.0f;
			}
			if(1.0f > m_fGameSensitivity)
			{
				m_fGameSensitivity = 1.0f;
			}
			EncryptedPlayerPrefs.SetFloat("Sensitivity", m_fGameSensitivity);
		}
	}

	public bool GameVibration
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("GameVibration"))
			{
				EncryptedPlayerPrefs.SetInt("GameVibration", 1);
			}
			
			if(1==EncryptedPlayerPrefs.GetInt("GameVibration", 0))
			{
				return true;
			}
			return false;
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("GameVibration", (true==value) ? 1 : 0);
		}
	}

	/// <summary>
	/// Defaults to true.
	/// </summary>
	public bool GameHandler
	{
		get
		{
			if(false==EncryptedPlayerPrefs.HasKey("GameHandler"))
			{
				EncryptedPlayerPrefs.SetInt("GameHandler", 1);
			}
			
			if(1==EncryptedPlayerPrefs.GetInt("GameHandler", 1))
			{
				return true;
			}
			return false;
		}
		set
		{
			EncryptedPlayerPrefs.SetInt("GameHandler", (true==value) ? 1 : 0);
		}
	}


}
