using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour 
{
    public Transform StartPosition;
    public Transform EndPosition;
    public Effect EffectPrefab;
    public Transform trans;

    public void ShowEffect(int gold)
    {
        Effect effect = Instantiate(EffectPrefab);
        effect.transform.SetParent(transform, false);
        effect.SetStart(StartPosition.position, EndPosition.position, gold, gold>=0);
        trans.SetAsLastSibling();
    }

}
