// Stand-in for NGUI (third-party Unity UI kit): UITexture, a widget showing a whole texture; keeps the texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
