/*
 * Plays a sprite-sheet animation on the attached renderer: each frame it picks a grid cell from
 * elapsed time and sets the main texture's scale and offset so only that cell shows.
 */
using System;

[Serializable]
public class mothScript : UnityEngine.MonoBehaviour {
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;
    public mothScript () {
        this.uvAnimationTileX = 5;
        this.uvAnimationTileY = 3;
        this.framesPerSecond = 10f;
    }
    public virtual void Update () {
        int index = (int)((UnityEngine.Time.time * this.framesPerSecond));
        // Wraps the frame count over all cells, e.g. 5x3 at 2.3s: 23 % 15 = 8.
        index = (index % (this.uvAnimationTileX * this.uvAnimationTileY));
        var size = new UnityEngine.Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        int uIndex = index % this.uvAnimationTileX;
        int vIndex = ((index / this.uvAnimationTileX));
        // Rows count from the top, so cell 8 (u 3, v 1) gets offset (0.6, 1/3).
        var offset = new UnityEngine.Vector2((uIndex * size.x), (1f - size.y - vIndex * size.y));
        this.renderer.material.SetTextureOffset("_MainTex", offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }
    public virtual void Main () {
    }
}
