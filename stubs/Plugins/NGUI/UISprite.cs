// Stand-in for NGUI (third-party Unity UI kit): UISprite, a widget showing one sprite of an atlas; keeps the atlas and sprite name.
public class UISprite : UIBasicSprite
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
