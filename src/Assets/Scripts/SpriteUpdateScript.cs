/*
 * Calls SetLeftPixel on each assigned sprite every frame in LateUpdate, and shows or hides them
 * all together through ViewEnabled, which Start calls with true.
 */
using UnityEngine;

/*******************************
	set new size of the sprite
*******************************/
public class SpriteUpdateScript : MonoBehaviour
{
    //build panel sprite
    public Sprite[] m_arrSprite;


    void Start()
    {
        ViewEnabled(true);
    }

    void Update()
    {
    }


    void LateUpdate()
    {
        //update sprite size
        for (int i = 0; i < m_arrSprite.Length; i++)
        {
            if (m_arrSprite[i])
            {
                m_arrSprite[i].SetLeftPixel();
            }
        }
    }


    public void ViewEnabled(bool bView)
    {
        //update sprite size
        for (int i = 0; i < m_arrSprite.Length; i++)
        {
            //if there is sprite
            if (m_arrSprite[i]
                && m_arrSprite[i].renderer)
            {
                // Entries without a renderer are skipped; the flag is passed to Hide unchanged.
                m_arrSprite[i].Hide(bView);
            }
        }
    }


    void View(int iView)
    {
        // 0 passes true; any other value passes false.
        if (0 == iView)
        {
            ViewEnabled(true);
        }
        else
        {
            ViewEnabled(false);
        }
    }
}
