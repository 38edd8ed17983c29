/*
 * Reads touch input. On the iPhone and Android players it passes Input touches through; elsewhere
 * it fakes one touch from mouse button 0. The fake delta compares the mouse with s_vPreMouse, the
 * position saved by the previous GetTouch call. So the delta spans calls rather than frames, and a
 * second call in one frame gets a zero delta.
 */
using UnityEngine;
using System.Collections;

// 터치 입력: 기기에서는 Input 의 터치를, 그 밖에서는 마우스를 터치처럼 읽는다.
public class iPhoneToMouse
{
	public struct pos
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public UnityEngine.TouchPhase phase;
	}

	// StoreManagerScript 가 iPhoneToMouse.TouchPhase.Began 으로 비교한다.
	public static class TouchPhase
	{
		public const UnityEngine.TouchPhase Began = UnityEngine.TouchPhase.Began;
		public const UnityEngine.TouchPhase Moved = UnityEngine.TouchPhase.Moved;
		public const UnityEngine.TouchPhase Ended = UnityEngine.TouchPhase.Ended;
	}

	private static Vector2 s_vPreMouse;

	private static bool IsDevice()
	{
		return RuntimePlatform.IPhonePlayer == Application.platform || RuntimePlatform.Android == Application.platform;
	}

	public static int touchCount
	{
		get
		{
			if (IsDevice())
				return Input.touchCount;

			// The release frame still counts, so GetTouch can report Ended.
			return (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) ? 1 : 0;
		}
	}

	public static pos GetTouch(int i)
	{
		pos tPos = new pos();
		if (IsDevice())
		{
			Touch tTouch = Input.GetTouch(i);
			tPos.position = tTouch.position;
			tPos.deltaPosition = tTouch.deltaPosition;
			tPos.phase = tTouch.phase;
			return tPos;
		}

		Vector2 vMouse = Input.mousePosition;
		tPos.position = vMouse;
		// On the press frame the delta is zero, so the jump from where the mouse was last read is
		// not taken as a drag.
		tPos.deltaPosition = Input.GetMouseButtonDown(0) ? Vector2.zero : vMouse - s_vPreMouse;
		// Down is tested before up, so a click pressed and released in one frame reads as Began.
		// For example, held with the last position at (100,50) and the mouse now at (110,50) gives
		// delta (10,0) and Moved.
		if (Input.GetMouseButtonDown(0))
			tPos.phase = UnityEngine.TouchPhase.Began;
		else if (Input.GetMouseButtonUp(0))
			tPos.phase = UnityEngine.TouchPhase.Ended;
		else
			tPos.phase = tPos.deltaPosition == Vector2.zero ? UnityEngine.TouchPhase.Stationary : UnityEngine.TouchPhase.Moved;
		s_vPreMouse = vMouse;
		return tPos;
	}
}
