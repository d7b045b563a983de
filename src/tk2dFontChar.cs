using UnityEngine;

/// <summary>
/// Serializable so Unity stores glyph data with its owning asset.
/// </summary>
[System.Serializable]
public class tk2dFontChar
{
	public Vector3 p0, p1;
    public Vector3 uv0, uv1;
    public bool flipped;
	
	// gradient support
	public Vector2[] gradientUv;
	
	public float advance;				
	public int channel;					// used for some fonts to check what channel a character is in
}

/// <summary>
/// Serializable, so kerning entries are stored alongside glyphs.
/// </summary>
[System.Serializable]
public class tk2dFontKerning {
	public int c0, c1;
	public float amount;
}
