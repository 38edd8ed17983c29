using UnityEngine;
using System.Collections.Generic;        //리스트가 들어간 파일을 참조하라는 선언이라서 꼭 필요한건 아님


public class ViewScript : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {

    }

    private void View(int iRender)
    {
    }

    void Update()
    {
        // The renderer is visible only while Fire_01 is playing.
        if (animation.IsPlaying("Fire_01"))
        {
            renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
        }
    }
}
