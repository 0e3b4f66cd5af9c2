// Stand-in for NGUI (third-party Unity UI kit): UIAtlas, the sprite sheet UISprites draw from (no image data here).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
