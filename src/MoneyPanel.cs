using DALRARIA.Ui;
using UnityEngine;
using UnityEngine.UI;

public class MoneyPanel : MonoBehaviour 
{
	public Toggle[] Toogles;

	public delegate void MoneySelectHandler(int idx);

	public MoneySelectHandler OnSelected;

	public void Start ()
	{
		MyToggleGroup group = new MyToggleGroup();
		for (int i = 0, length = Toogles.Length; i < length; i++)
		{
			Toggle toogle = Toogles[i];
			group.Add(toogle);
			toogle.onValueChanged.AddListener(onChange);
		}
		Toogles[0].isOn = true;

	}

	private void onChange(bool isOn)
	{
		if (!isOn)
			return;

		for (int i = 0, length = Toogles.Length; i < length; i++)
		{
			Toggle toggle = Toogles[i];
			if (toggle.isOn)
			{
				if (OnSelected != null)
					OnSelected(i);
				return;
			}
		}
	}

}
