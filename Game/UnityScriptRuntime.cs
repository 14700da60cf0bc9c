using System;

[Serializable]
public partial class blobScript : UnityEngine.MonoBehaviour {
    public blobScript () {}
    public virtual void Start () {
        this.Heli = UnityEngine.GameObject.Find("MI24");
    }
    public virtual void Update () {
        // Unity's object bool check skips all following when "MI24" was not found or was
        // destroyed.
        if (this.Heli) {
            float y = (this.Heli.transform.eulerAngles.y + 10);
            var angles = this.transform.eulerAngles;
            angles.y = y;
            this.transform.eulerAngles = angles;
            this.transform.position = this.Heli.transform.position;
            // The 50-unit lift is applied after copying the helicopter position, so the heli's
            // height is included.
            float y_1 = (this.transform.position.y + 50);
            var position = this.transform.position;
            position.y = y_1;
            this.transform.position = position;
        }
    }
    public virtual void Main () {
    }
}
[Serializable]
public partial class mothScript : UnityEngine.MonoBehaviour {
    public mothScript () {
        this.uvAnimationTileX = 5;
        this.uvAnimationTileY = 3;
        this.framesPerSecond = 10f;
    }
    public virtual void Update () {
        int index = (int)((UnityEngine.Time.time * this.framesPerSecond));
        // Wraps the frame count into 0..14 with the default 5x3 tiles, so at 10 fps the sheet
        // repeats every 1.5 seconds.
        index = (index % (this.uvAnimationTileX * this.uvAnimationTileY));
        var size = new UnityEngine.Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        int uIndex = index % this.uvAnimationTileX;
        int vIndex = ((index / this.uvAnimationTileX));
        // V runs upward in Unity, so rows count down from the top: index 7 gives u 2, v 1, offset
        // (0.4, 0.333).
        var offset = new UnityEngine.Vector2((uIndex * size.x), (1f - size.y - vIndex * size.y));
        this.renderer.material.SetTextureOffset("_MainTex", offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }
    public virtual void Main () {
    }
}
