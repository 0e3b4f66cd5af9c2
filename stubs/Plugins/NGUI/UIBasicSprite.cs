// Stand-in for NGUI (third-party Unity UI kit): UIBasicSprite, the common base of UISprite and UITexture.
public abstract class UIBasicSprite : UIWidget
{
}
