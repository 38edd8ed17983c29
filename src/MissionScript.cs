/*
 * Holds a stage number and, when pressed, writes it as both the current and the last stage on the
 * shared GameManager instance.
 */
using UnityEngine;

public class MissionScript : MonoBehaviour
{
  private int m_iStage;
  
  void Start()
  {
  }
  
  void SetStage(int iStage)
  {
      m_iStage = iStage;
  }
  
  public void Pressed()
  {
    GameManager.instance.Stage = m_iStage;
    GameManager.instance.LastStage = m_iStage;
  }
  
  public int GetStage()
  {
    return m_iStage;
  }
  
  void Update()
  {
  
  }
}
