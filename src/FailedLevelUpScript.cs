/*
 * Adds the kills from the mission just lost to the selected gun's kill total and saves it. It then
 * fills the weapon notice with that gun's name, level, damage, rate, cartridge and duration.
 * Update waits for a touch to end on UI_popup_ok, marks the mission as failed and loads the store
 * scene.
 */
using UnityEngine;

public class FailedLevelUpScript : MonoBehaviour
{
  public GameObject m_objNoticeWeaphoneLevelUp;
  
  void Start()
  {
    GunData scGunData = GameManager.instance.GetGunData(string.Empty);
    int iKill = GameManager.instance.m_DataGame.iCountZombieKill;
     
    // LoadKill runs before TotalKill is read, so the sum starts from the value it loads. For
    // example, 120 loaded plus 15 kills this round gives 135.
    scGunData.LoadKill();
    int iTotal = scGunData.TotalKill + iKill;
    int iBefore = scGunData.GetLevel(scGunData.TotalKill);
    int iAfter = scGunData.GetLevel(iTotal);

    scGunData.TotalKill = iTotal;
    scGunData.SaveTotalKill();


    // Each label is a direct child of the notice, found by its exact name. If a name does not
    // match, FindChild returns null and the GetComponent call throws.
    TextMesh scName = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
    scName.text = scGunData.strName;
    
    TextMesh scLevel = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();
    scLevel.text = scGunData.Level.ToString();
    
    TextMesh scDamage = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
    scDamage.text = scGunData.fDamage.ToString();
    
    TextMesh scRate = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
    scRate.text = scGunData.ShootingSpeed().ToString();
    
    TextMesh scCartridge = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
    scCartridge.text = scGunData.iBullet.ToString();
    
    TextMesh scDuration = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
    scDuration.text = scGunData.fDuration.ToString();
  }

    void Update()
    {
      // Every active touch is checked, so any finger lifting over the OK button counts, not only
      // the first one.
      for(int i = 0; i < iPhoneToMouse.touchCount; i++)
      {
        iPhoneToMouse.pos scTouch = iPhoneToMouse.GetTouch(i);
        
        if(TouchPhase.Ended == scTouch.phase)
          {
          RaycastHit scHit;

          Vector3 vPosition = (Vector3)scTouch.position;
        
          Ray ray = Camera.main.ScreenPointToRay(vPosition);

            if(Physics.Raycast(ray, out scHit))
          {
              if("UI_popup_ok" == scHit.collider.gameObject.name)
              {
              // The flag is set on GameManager.instance before the scene change, so it is already
              // in place when the store scene starts.
              GameManager.instance.m_bMissionFailed = true;
              
                Application.LoadLevel("store");
              }
          }
        }
      }
    }
}
