/*
 * Sets up the in-game HUD once, when the scene starts. Start gives the text meshes one shared
 * material, hides the kill info and pause control in the tutorial (stage 0), shows the boss gauges
 * on every tenth stage and shows the fire hint early in a set. It then rebuilds the reload panel
 * and the small item icons from GameManager's item data. The order in Start matters: every reload
 * child is switched off first, and the helpers then switch on only the parts that match the
 * equipped items.
 */
using UnityEngine;

public class UiScript : MonoBehaviour
{
    private const float DEFAULT_Z = 100f;
    private const int VIEW_FIRETEXT_SET = 1;    //3판부터 출력
    private const int VIEW_FIRETEXT_STAGE = 3;  //11스테이지부터 출력
    private const int LAYER_GUI = 9;

    public GameObject m_objSmallItem;
    /// <summary>
    /// Default offsets are in the parent's local units; icons are laid out leftward from this x.
    /// </summary>
    public Vector3 VSmallITem = new Vector3( 462, -278, -10);   //GUI상 스몰아이템 표시 위치(GUI배치가 바뀌면 해당 위치도 바꿔주어야함)
    public float SMALLITEM_INTERVAL = 30f;  //타입 겹치는 아이템은 몇픽셀씩 옆으로 떨어진 위치에 출력해줄 것인지

    public Material m_matTextShared;
    public GameObject[] m_arrBossGauge;
    public GameObject m_objKillInfo;
    public GameObject m_objFire;

    public GameObject[] m_gObjNonReload;    // 자동소총 - 소총일 경우(input, file) 사용 안하는 오브젝트
    public Material m_matBack;
    // Use this for initialization
    void Start()
    {
        TextMesh[] arrText = GetComponentsInChildren<TextMesh>();
        foreach( TextMesh t in arrText )
        {
            // The boss text and any text tagged Pause keep their own materials.
            if ("txtBoss" == t.gameObject.name)
                continue;

            if (t.gameObject.CompareTag("Pause"))
                continue;

            if (t.gameObject.renderer)
                t.gameObject.renderer.sharedMaterial = m_matTextShared;
        }

        // Stage 0 is treated as the tutorial throughout this class.
        bool bTutorial = 0 == GameManager.instance.Stage;
        SetView(m_objKillInfo, !bTutorial);
        GameManager.instance.SetView(transform.FindChild("pause").gameObject, !bTutorial);

        // boss
        for (int i = 0; i < m_arrBossGauge.Length; ++i)
        {
            // Boss stages are multiples of ten, so stage 20 shows the gauge and stage 13 hides it;
            // stage 0 also passes this test, so the next lines hide the gauge again.
            m_arrBossGauge[i].renderer.enabled = GameManager.instance.Stage % 10 == 0;
            if (GameManager.instance.Stage == 0)
                m_arrBossGauge[i].renderer.enabled = false;
        }

        // fire animtion
        Transform [] arrTrans = m_objFire.GetComponentsInChildren<Transform>();
        // The array includes m_objFire itself, so the whole fire hint is hidden before the check
        // below.
        foreach (Transform t in arrTrans)
            t.renderer.enabled = false;

        // The hint shows only in set 1 up to stage 3, so set 1, stage 2 shows it and stage 4 does
        // not.
        if (GameManager.instance.Set == VIEW_FIRETEXT_SET && VIEW_FIRETEXT_STAGE >= GameManager.instance.Stage)
        {
            arrTrans = m_objFire.GetComponentsInChildren<Transform>();
            foreach (Transform t in arrTrans)
                t.renderer.enabled = true;
        }

        // reload && catridge
        GameObject gReload = transform.FindChild("reload").gameObject;
        Transform[] arr = gReload.GetComponentsInChildren<Transform>();
        // Every child of the reload panel, the panel itself included, starts inactive; the calls
        // below reactivate only what applies.
        foreach (Transform t in arr)
            t.active = false;

        for (int i = 0; i < m_gObjNonReload.Length; ++i )
            m_gObjNonReload[i].active = true;

        ViewCatridge();

        ViewIronBullet();   //pilot.전자탄.alpha1.2. 철갑탄 이미지 변경하기

        //pilot.전자탄.alpha1.2. 스몰아이템
        ChangeSmallItem();
    }    

    /// <summary>
    /// Keeps the fire object's distance from the centre and picks only its side: an x of -120
    /// becomes 120 when GameHandler is true and -120 when it is false.
    /// </summary>
    private void SetOption()
    {
        OptionData data = GameManager.instance.optionData;
        
        // 오른손잡이 체크
        Vector3 pos = m_objFire.transform.localPosition;
        float absX = pos.x;
        absX = Mathf.Abs(absX);

        if(data.GameHandler)
        {
            pos.x = absX;
        }
        else
        {
            pos.x = -absX;
        }
        
        m_objFire.transform.localPosition = pos;
    }

    private void ChangeSmallItem()
    {
        if (0 == GameManager.instance.Stage)
            return;

        SItem[] itemData = GameManager.instance.ItemData;
        int small = 0;

        // Only these three item types are ever placed as small icons; every other item is skipped
        // below.
        int[] iTypes = new int[]{(int)EITEM.Skill1Reverse1, (int)EITEM.Skill1Reverse2, (int)EITEM.Skill1Magazine};   //타입이 겹쳐도 다 출력해야하는 아이템들(반드시 cs.pre_item_bag의 스몰아이콘여부필드를 Y로 넣어주어야함)

        for (int i = 0; i < itemData.Length; ++i)
        {
            SItem item = itemData[i];

            bool bFlag = false;
            foreach(int t in iTypes)
            {
                if (item.iType == t)
                    bFlag = true;
            }
            if (!bFlag)
                continue;

            // The level lookup runs before HasSmallIcon, so the icon check sees the filled level
            // field.
            item = GameManager.instance.GetLevelUpItem(item);   //레벨 조회하여 SITEM에 LEVELUP 필드 채움ㅋ

            if(GameSetting.instance.HasSmallIcon(item))
            {
                GameObject gSmallIcon = (GameObject)Instantiate(m_objSmallItem);
                gSmallIcon.layer = LAYER_GUI;
                // The prefab must have a child named Text_ItemText, or FindChild returns null
                // here.
                gSmallIcon.transform.FindChild( "Text_ItemText").gameObject.layer = LAYER_GUI;
                Vector3 v = VSmallITem;
                // Each created icon moves left by one interval: with the defaults, the third icon
                // (small = 2) sits at x = 462 - 2 * 30 = 402.
                v.x -= (small) * SMALLITEM_INTERVAL;
                v.z = UiScript.DEFAULT_Z;
                gSmallIcon.transform.localPosition = v;
                gSmallIcon.transform.parent = transform;
                
                gSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex( false, item.iType); 
                
                GameSetting.instance.SetIconCount(item, gSmallIcon);
                
                // Counts only icons actually created, so skipped items leave no gaps.
                small++;
            }
        }
    }
    private void IndicateBomb(bool bOn)
    {
        if (bOn)
        {
        	// The else branch stops the animation and resets the bomb indicator's scale to 0.5,
        	// 0.5, 1.
        	transform.FindChild("Bomb").animation.Play("UI_fps_bomb");
        }
        else
        {
        	transform.FindChild("Bomb").animation.Stop();
            transform.FindChild("Bomb").transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }
    }
    private void ViewCatridge()
    {
        if (0 == GameManager.instance.Stage)
            return;             //튜토리얼에서 실행시 init이 안돼있음

        GameObject gReload = transform.FindChild("reload").gameObject;

        // ItemData is indexed directly by the EITEM value.
        SItem item3 = GameManager.instance.ItemData[(int)EITEM.BulletSteel];
        SItem item2 = GameManager.instance.ItemData[(int)EITEM.Magazine];

        // With both items equipped, the panel shows the second infinity icon and the automatic
        // text and hides the shell counts. With neither equipped, no branch runs and the panel
        // stays as Start left it.
        if (item3.Equip && item2.Equip) {
            // 무한 돌격
            gReload.transform.FindChild("InfinityBulletIcon1").active = false;
            gReload.transform.FindChild("InfinityBulletIcon2").active = true;

            gReload.transform.FindChild("ReloadIcon").active = false;
            gReload.transform.FindChild("txtAutomatic").active = true;
            gReload.transform.FindChild("txtReload").active = false;

            gReload.transform.FindChild("txtShell").active = false;
            gReload.transform.FindChild("txtShellSlash").active = false;
            gReload.transform.FindChild("txtTotalShell").active = false;
        }
        else if (item3.Equip)
        {
            gReload.transform.FindChild("InfinityBulletIcon1").active = false;
            gReload.transform.FindChild("InfinityBulletIcon2").active = false;

            gReload.transform.FindChild("ReloadIcon").active = false;
            gReload.transform.FindChild("txtAutomatic").active = true;
            gReload.transform.FindChild("txtReload").active = false;

            GameObject gTxtShell = gReload.transform.FindChild("txtShell").gameObject;
            // Moves the shell count 74 units right each time this runs; Start calls it once.
            gTxtShell.transform.localPosition = gTxtShell.transform.localPosition + new Vector3(74, 0, 0);
            gTxtShell.active = true;
            gReload.transform.FindChild("txtShellSlash").active = false;
            gReload.transform.FindChild("txtTotalShell").active = false;
        }
        else if (item2.Equip)
        {
            gReload.transform.FindChild("InfinityBulletIcon1").active = true;
            gReload.transform.FindChild("InfinityBulletIcon2").active = false;

            gReload.transform.FindChild("ReloadIcon").active = true;
            gReload.transform.FindChild("txtAutomatic").active = false;
            gReload.transform.FindChild("txtReload").active = true;

            gReload.transform.FindChild("txtShell").active = true;
            gReload.transform.FindChild("txtShellSlash").active = true;
            gReload.transform.FindChild("txtTotalShell").active = false;
        }
    }

    private void ViewIronBullet()
    {
        if (0 == GameManager.instance.Stage)
            return;             //튜토리얼에서 실행시 init이 안돼있음

        GameObject gReload = transform.FindChild("reload").gameObject;

        // 전자탄(IronBullet)
        SItem item0 = GameManager.instance.ItemData[(int)EITEM.IronBullet];
        // Exactly one of the two bullet icons ends up active, chosen by whether IronBullet is
        // equipped.
        if (item0.Equip)    {
            gReload.transform.FindChild("BulletIcon").active = false;
            gReload.transform.FindChild("BulletAPBIcon").active = true;
        } else {
            gReload.transform.FindChild("BulletAPBIcon").active = false;
            gReload.transform.FindChild("BulletIcon").active = true;
        }
    }
    private void SetView(GameObject objControl, bool bOn)
    {
        // The array includes objControl itself. Turning off colliders as well as renderers keeps
        // hidden controls from receiving hits.
        Transform[] trans = objControl.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            if (t.gameObject.renderer)
                t.gameObject.renderer.enabled = bOn;
            if (t.gameObject.collider)
                t.gameObject.collider.enabled = bOn;
        }
    }
}
