using UnityEngine;

public class Show79 : MonoBehaviour {

	public DiceController DiceController;
    public ButtonHandler ButtonHandler;
	private bool _needShow = false;
    public GameObject ThanTai;

	// Use this for initialization
	public void Start ()
	{
        ThanTai.SetActive(false);
		ButtonHandler.Xoc.onClick.AddListener(xoc);
		DiceController.OnShowResult += mo;
	}

	private void xoc()
	{
        ThanTai.gameObject.SetActive(false);
	}

	private void mo(int[] results)
	{
		if (_needShow)
		{
			ThanTai.SetActive(true);
		} else _needShow = true;
	}

}
