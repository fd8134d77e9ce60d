using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Effect : MonoBehaviour 
{

	public Text Text;
    public float DurationInSeconds = 1;

    public void SetStart(Vector3 startPosition, Vector3 endPosition, int gold, bool isAdd = true)
    {
		transform.position = startPosition;

        gold /= 1000;
        char sign = getSign(isAdd);
		Text.text = string.Format("{0}{1}k", sign, Mathf.Abs(gold));
		Text.color = getColor(isAdd);
		Sequence sq = DOTween.Sequence();
		sq.Append(gameObject.transform.DOMoveY(endPosition.y, DurationInSeconds).SetEase(Ease.InQuad)).InsertCallback(1, () =>
        {
            Destroy(gameObject);
        });

    }

	private char getSign(bool isAdd)
	{
		if (isAdd)
			return '+';
		return '-';
	}

	private Color getColor(bool isAdd)
	{
		if (isAdd)
			return Color.green;
		return Color.red;
	}

}
