using UnityEngine;

/// <summary>
/// The explosion textures of a skin: blue for a clean hoop, rim for a hoop with a rim.
/// </summary>
[System.Serializable]
public class PlayerSkin {
    public Texture blueExplosionTexture;
    public Texture rimExplosionTexture;
}
