using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemHolderPanel : MonoBehaviour 
{
	public ItemHolder[] Holders;
	public Transform[] ItemHolders;
	public Money MoneyPrefab;
	public delegate void ClickHandler(int idx);
	public event ClickHandler OnClicked;
	private bool _isShowResult;
	private int _count;
	public float DeltaChange =50;

	private int[] _realMoneys = new int[6];

    public int[] RealMoneys
    {
        get { return _realMoneys; }
    }

    private float _angle = 340; 

	public int Count
	{
		get { return _count; }
	}

	public bool IsShowResult
	{
		get { return _isShowResult; }
	}

	public bool IsPlaced()
	{
		int gold = TotalGold();
		return gold > 0;
	}

	public int TotalGold()
	{
		int totalGold = 0;
		for (int i = 0; i < 6; i++)
		{
			totalGold += _realMoneys[i];
		}

		return totalGold;
	}

    public void AddMoney(int idxItemHolder, int money)
	{
		_count++;
		_isShowResult = false;
		int realIdxMoney = getIdxByMoney(money);
		Transform holder = ItemHolders[idxItemHolder];
		_realMoneys[idxItemHolder] += money;

		Money newMoney = Instantiate(MoneyPrefab);
        newMoney.SetMoney(realIdxMoney);
		newMoney.transform.SetParent(holder, false);
		newMoney.transform.eulerAngles = new Vector3(0, 0, _angle);

		_angle += DeltaChange;
		if (_angle > 360) _angle -= 360;

	}

	public void ShowAnThua(bool[] isAns)
	{
		_isShowResult = true;
		for (int i = 0, length = isAns.Length; i < length; i++)
		{
			if(_realMoneys[i] <= 0){
				Holders[i].An.gameObject.SetActive(false);
				Holders[i].Thua.gameObject.SetActive(false);
			}
			else{
				Holders[i].An.gameObject.SetActive(isAns[i]);
				Holders[i].Thua.gameObject.SetActive(!isAns[i]);
			}
		}
	}

	public void ClearAll()
	{
		_count = 0;
		_isShowResult = false;
		
		for(int i = 0, length = ItemHolders.Length; i < length; i++)
		{
			_realMoneys[i] = 0;
			Transform trans = ItemHolders[i];
			for(int j = 0, length2 = trans.childCount; j < length2; j++)
			{
				Destroy(trans.GetChild(j).gameObject);
			}
            Holders[i].An.gameObject.SetActive(false);
            Holders[i].Thua.gameObject.SetActive(false);
		}
	}

	public void Clicked(int idx)
	{
		if (OnClicked != null)
		{
			OnClicked(idx);
		}
	}

    private int getIdxByMoney(int money)
    {
        switch (money)
        {
            case 1000:
                return 0;
            case 2000:
                return 1;
            case 5000:
                return 2;
            case 10000:
                return 3;
            case 20000:
                return 4;
            case 50000:
                return 5;
            case 100000:
                return 6;
            case 200000:
                return 7;
            case 500000:
                return 8;
            default:
                return -1;
        }
    }

	[Serializable]
	public class ItemHolder
	{
		public Image An;
		public Image Thua;
	}

}
