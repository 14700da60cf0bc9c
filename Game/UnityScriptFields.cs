using System;

public partial class blobScript {
    public UnityEngine.GameObject Heli;
}
public partial class mothScript {
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;
}
