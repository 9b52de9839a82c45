// Stand-in for NGUI's UISprite: it only holds the name of the sprite it shows; drawing is not
// rebuilt.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
}
