using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour
{
	public Button Mo;
	public Button Xoc;

	public DiceController DiceController;

	// Use this for initialization
	public void Start ()
	{
		Mo.onClick.AddListener(btMoClicked);
		Xoc.onClick.AddListener(btXocClicked);
		mo(false);
	}

	public void Open()
	{
        mo(false);
        DiceController.Mo();
	}

	public void Shake()
	{
        mo(true);
        DiceController.Xoc();
	}

	private void btXocClicked()
	{
		Shake();
	}

	private void btMoClicked()
	{
		Open();
	}

	private void mo(bool isMo)
	{
		Mo.gameObject.SetActive(isMo);
		Xoc.gameObject.SetActive(!isMo);
	}

}
