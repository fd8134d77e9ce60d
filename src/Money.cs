using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Sprite[] SpriteMoneys;
    public Image Image;

    public void SetMoney(int idx)
    {
        Image.sprite = SpriteMoneys[idx];
        Image.SetNativeSize();
    }
}
