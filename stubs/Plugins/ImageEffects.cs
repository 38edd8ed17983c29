// Replacements for Unity Pro's image effects (GlowEffect, BlurEffect, TwirlEffect): components that hold the
// values the game sets. Image effects are rendering; nothing is drawn.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity = 1.5f;
	public int blurIterations = 3;
	public float blurSpread = 0.7f;
	public Color glowTint = new Color(1, 1, 1, 0);
}

public class BlurEffect : MonoBehaviour { }

public class TwirlEffect : MonoBehaviour { }
