using UnityEngine;
using System.Collections;

// 게임 설정: 씬 이름, 화면 색, 광고, 인앱 결제, 안내 표시 같은 빌드 설정과 공용 도우미.
// GameManager 생성자에서 쓰이므로 GameManager.instance 를 생성자에서 건드리지 않는다.
public class GameSetting
{
	private static GameSetting s_Instance = null;

	// 선택 화면 한 페이지의 폭
	public const float SCREEN_WIDTH = 480.0f;

	// 이전 씬 (상점의 나가기가 돌아가는 곳)
	public string S_PRESCENE = "Select";
	public string SCENE_GAME = "Game1";
	public string SCENE_RESULT = "Result";

	// 화면 전환 (불투명 검정 → 투명)
	public Color FADE_START = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	public Color FADE_END = new Color(0.0f, 0.0f, 0.0f, 0.0f);

	// 목표 달성 표시와 글자색
	public Color OK_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color NO_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Color OK_OBJECTIVE = new Color(1.0f, 0.8f, 0.0f, 1.0f);
	public Color NO_OBJECTIVE = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	// 총 난이도 (GUN_LEVEL) 별 색과 언어 키
	public Color[] DIFFICULTY_COLOR = new Color[] { new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 0.8f, 0.0f, 1.0f), new Color(1.0f, 0.5f, 0.0f, 1.0f), new Color(1.0f, 0.0f, 0.0f, 1.0f) };
	public string[] DIFFICULTY_STRING = new string[] { "difficulty_normal", "difficulty_hard", "difficulty_expert", "difficulty_nightmare" };

	// 이 빌드에서 아이템을 장착할 수 있는지 (아이템은 결제해야 얻는다)
	public bool CAN_ITEM = true;
	// 게임 중 목표를 달성했는지 (결과 화면이 목표 팝업을 띄운다)
	public bool OBJECTIVE_CLEAR = false;
	//달성도 관련
	public int GunMaster = 0;

	public static GameSetting instance
	{
		get
		{
			if (null == s_Instance)
			{
				s_Instance = new GameSetting();
			}
			return s_Instance;
		}
	}

	private GameSetting()
	{
		// 결제 성공은 상점 스크립트가 다시 그리기 전에 여기서 지급한다.
		IABAndroidManager.purchaseSucceededEvent -= PurchaseSucceeded;
		IABAndroidManager.purchaseSucceededEvent += PurchaseSucceeded;
	}

	//---------------------------
	//#### 안내 표시 (한 번 쓰면 사라진다) ####
	public bool CanIndicate(string strKey)
	{
		return 0 == PlayerPrefs.GetInt(strKey, 0);
	}

	public void SetIndicate(string strKey, bool bDone)
	{
		PlayerPrefs.SetInt(strKey, bDone ? 1 : 0);
	}

	// 1st, 2nd, 3rd, 4th, 11th ~ 13th
	public string GetRankString(int iRank)
	{
		int iTen = iRank % 100;
		if (11 <= iTen && 13 >= iTen)
			return "th";

		switch (iRank % 10)
		{
		case 1: return "st";
		case 2: return "nd";
		case 3: return "rd";
		}
		return "th";
	}

	//---------------------------
	//#### 아이템 ####
	public Texture ItemIconTex(bool bBig, int iType)
	{
		string strPath = "Textures/Items/" + (bBig ? "StoreItem_" : "StoreItemSmall_") + iType.ToString();
		return (Texture)Resources.Load(strPath);
	}

	// 가진 레벨 아이템은 작은 아이콘에 레벨을 보여 준다.
	public bool HasSmallIcon(SItem sItem)
	{
		return IsLevelUpItem(sItem) && sItem.Purchased;
	}

	// 아이콘의 "Text_ItemText" 에 개수(수류탄, 불릿타임)나 레벨을 쓴다.
	public void SetIconCount(SItem sItem, GameObject objIcon)
	{
		int iCount = sItem.iId;
		if ((int)ITEM.THROW == sItem.iType)
			iCount = GameManager.instance.Grenade;
		else if ((int)ITEM.ITEM_BULLETTIME == sItem.iType)
			iCount = GameManager.instance.BlitTime;

		objIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = iCount.ToString();
	}

	// 같은 종류에 2 레벨이 있는 비소모 아이템
	public bool IsLevelUpItem(SItem sItem)
	{
		return !sItem.bConsume && HasItem(sItem.iType, ItemDataScript.FIRST_ID + 1);
	}

	public bool IsMaxLevel(SItem sItem)
	{
		return IsLevelUpItem(sItem) && !HasItem(sItem.iType, sItem.iId + 1);
	}

	private bool HasItem(int iType, int iId)
	{
		SItem sItem = GameManager.instance.GetItem(iType, iId);
		return sItem.iType == iType && sItem.iId == iId;
	}

	//---------------------------
	//#### 인앱 결제 ####
	public void PurchaseItem(string strProductId)
	{
		IABAndroid.purchaseProduct(strProductId);
	}

	// 소모 아이템은 개수만큼 더하고, 비소모 아이템은 구매와 장착.
	private static void PurchaseSucceeded(string strProductId)
	{
		SItem sItem = GameManager.instance.GetIdItem(strProductId);
		if (sItem.strProductID != strProductId)
			return;

		if (!sItem.bConsume)
		{
			sItem.Purchased = true;
			sItem.Equip = true;
		}
		else if (8 == sItem.iType)
			GameManager.instance.Gp += sItem.iPurchaseCount;
		else if ((int)ITEM.ITEM_BULLETTIME == sItem.iType)
			GameManager.instance.BlitTime += sItem.iPurchaseCount;
		else if ((int)ITEM.THROW == sItem.iType)
			GameManager.instance.Grenade += sItem.iPurchaseCount;
	}

	//---------------------------
	//#### 광고, 리뷰, 로딩 ####
	// 광고 배너: 광고 서비스의 대역 (광고 서비스는 여기 없다: 배너는 보이지 않는다)
	public void Ad(float fY, bool bTop = false)
	{
	}

	public void DestoryAd()
	{
	}

	public void AskForReview()
	{
		EtceteraAndroid.resetAskForReview();
		EtceteraAndroid.askForReviewNow("Please rate my app!", "It will really make me happy if you do...", "com.example.igunzombie");
	}

	public void ProgressLoad()
	{
		EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");
	}
}
