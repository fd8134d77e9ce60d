using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {

    private const string MSG_1 = "Đặt cược đi đã rồi mới mở đĩa";
    private const string MSG_2 = "Không đủ tiền rồi :(";
    private const string MSG_3 = "Không đủ tiền rồi T_T";
    private const string MSG_4 = "Chỉ được đặt cược 6 lần thôi nhé";
    private const string MSG_5 = "Thua hết tiền rồi :(";

    private const string MSG_6= "Bạn vừa được nạp 10k. Chúc bạn chơi game vui vẻ!";
    private const string MSG_7 = "Chờ 10 giây để ngân hàng nạp thêm tiền cho bạn ^_^";
    private const float ToastDuration = 2;

    public int[] Moneys;
    public MoneyPanel MoneyPanel;
    public ItemHolderPanel ItemHolderManager;
    public DiceController DiceController;
    public GameObject Toast1;
    public Button Mo;
    public Button Xoc;
    public Text Msg;
    public Text GoldD;
    public EffectManager EffectManager;
    public StopWatch StopWatch;
    public GameObject StopWatchGameobj;

    private int _idxSelected;
    private int _gold;
    private float _autoRemoveToastInSeconds;
    private bool _needStopWatch;

	// Use this for initialization
	public void Start ()
	{
        _gold = PlayerPrefs.GetInt("Gold", 100000);
        GoldD.text = string.Format("{0}k", _gold/1000);
        DiceController.OnShowResult += showResult;
        MoneyPanel.OnSelected += onChangeMoney;
        ItemHolderManager.OnClicked += onItemHolderClicked;
		Mo.onClick.AddListener(btMoClicked);
		Xoc.onClick.AddListener(btXocClicked);
		mo(false);
	}

    bool _isfirst = true;
	private void showResult(int[] result)
	{
        if (_isfirst)
        {
            _isfirst = false;
            return;
        }

        int totalGoldForAn = 0;
        int totalGoldForThua = 0;
        bool[] isAns = new bool[6];
        for (int i = 0, length = ItemHolderManager.RealMoneys.Length; i < length; i++)
        {
            bool add = false;
            isAns[i] = false;
            for (int j = 0; j < 3; j++)
            {
                if (i == result[j])
                {
                    add = true;
                    isAns[i] = true;
                    totalGoldForAn += ItemHolderManager.RealMoneys[i];
                }
            }
            if (!add)
                totalGoldForThua += ItemHolderManager.RealMoneys[i];
            else
                totalGoldForAn += ItemHolderManager.RealMoneys[i];

        }
        ItemHolderManager.ShowAnThua(isAns);
        if (totalGoldForAn > 0)
            addNewGold(totalGoldForAn);
        else
        {
            saveGold();
            EffectManager.ShowEffect(0);
            if (_gold == 0)
            {
                showToast(MSG_5, ToastDuration);
                _needStopWatch = true;
            }
        }
            
           
    }

    public void OnHuyCuoc()
    {
        addNewGold(ItemHolderManager.TotalGold());
        ItemHolderManager.ClearAll();
    }

    public void OnTrangChu()
    {
        SceneManager.LoadScene(0);
    }

    private void addNewGold(int gold)
    {
        _gold += gold;
        saveGold();
        EffectManager.ShowEffect(gold);
    }

    private void saveGold()
    {
        PlayerPrefs.SetInt("Gold", _gold);
        PlayerPrefs.Save();
        GoldD.text = string.Format("{0}k", _gold / 1000);
    }

    private void onItemHolderClicked(int idx)
    {
        if (ItemHolderManager.IsShowResult)
        {
            Shake();
        }

        if (ItemHolderManager.Count >= 6)
        {
            showToast(MSG_4, ToastDuration);
        }
        else if (_gold >= Moneys[_idxSelected])
        {
            _gold -= Moneys[_idxSelected];
            GoldD.text = string.Format("{0}k", _gold / 1000);
            ItemHolderManager.AddMoney(idx, Moneys[_idxSelected]);
            EffectManager.ShowEffect(-Moneys[_idxSelected]);
        }
        else if (ItemHolderManager.IsPlaced())
        {
            showToast(MSG_3, ToastDuration);
        }
        else
        {
            showToast(MSG_2, ToastDuration);
        }
        
    }

    private void onChangeMoney(int idx)
    {
         _idxSelected = idx;
    }

	public void Open()
	{
        if (canOpen())
        {
            mo(false);
            DiceController.Mo();
        }
        else
        {
           showToast(MSG_1, ToastDuration);
        }
	}

    private bool canOpen()
    {
        return ItemHolderManager.IsPlaced();
    }

	public void Shake()
	{
         if(ItemHolderManager.IsShowResult){
            ItemHolderManager.ClearAll();
         }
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

    private void showToast(string text, float duration)
    {
        Toast1.SetActive(true);
        Msg.text = text;
        _autoRemoveToastInSeconds = duration;
    }

    public void Update()
    {
        if(Toast1.activeInHierarchy){
            if (_autoRemoveToastInSeconds > 0)
            {
                _autoRemoveToastInSeconds -= Time.deltaTime;
            }

            if (_autoRemoveToastInSeconds <= 0)
            {
                
                Toast1.SetActive(false);
                _autoRemoveToastInSeconds = 0;
                if (_needStopWatch)
                {
                    _needStopWatch = false;
                    StopWatchGameobj.SetActive(true);
                    StopWatch.SetEnable(10, () =>
                    {
                        _gold = 10000;
                        saveGold();
                        showToast(MSG_6, ToastDuration);
                        StopWatchGameobj.SetActive(false);
                    });
                }
            }
        }
       
    }
}
