/*
 * At start, copies the base texture and stamps the colour picker image onto it, offset by (iXpos,
 * iYpos). A pixel is written only where both the base pixel and the picker pixel have nonzero
 * alpha. The result becomes this renderer's main texture.
 */
using UnityEngine;

public class SimDecal : MonoBehaviour {
	public Texture2D BaseTexture;
	public Texture2D colorPicker;
	public int iXpos;
	public int iYpos;
	private Texture2D texture;

	void Start () {
		Texture2D picker = new Texture2D (colorPicker.width, colorPicker.height, TextureFormat.ARGB32, false);
		picker.SetPixels (colorPicker.GetPixels ()); 
		picker.Apply ();

		// The pixels were copied into picker before this compression, so the stamp reads the
		// uncompressed data.
		colorPicker.Compress (false);

		texture = new Texture2D(BaseTexture.width, BaseTexture.height, TextureFormat.ARGB32, false);
		Texture2D paint = new Texture2D (BaseTexture.width, BaseTexture.height, TextureFormat.ARGB32, false);

		texture.SetPixels (BaseTexture.GetPixels ());

		for(int i = 0; i < picker.width; ++i) {
			for(int j = 0; j < picker.height; ++j) {
				// The base's transparent areas are kept, so the decal shows only on the visible
				// parts.
				if(0 < texture.GetPixel(i + iXpos, j + iYpos).a) {
					if(0 < picker.GetPixel(i, j).a) {
						texture.SetPixel(i + iXpos, j + iYpos, picker.GetPixel(i, j));
					}
				}
			}
		}

		texture.Apply ();
		renderer.material.mainTexture = texture;
	}
	
	void Update () {
	
	}
}
