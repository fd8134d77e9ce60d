using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DiceController : MonoBehaviour {

	public Transform StartPos;
    public Transform EndPos;
    public Transform HeightEnd;
    public GameObject Nap;
	public SpriteRenderer[] Slots;
	public float Duration = 1;
	public float Height = 1;
    public Sprite[] sprites;
	private int[] _result = new int[3];
	private bool _isOpen = true;
    public float OffsetY;
    public Vector3[] path;
    public delegate void ShowResultHandler(int[] result);
    public ShowResultHandler OnShowResult;
    private bool _canChangeResult = false;
    private string _deviceId;
    private string _deviceName;
    public bool IsOpen
	{
		get { return _isOpen; }
	}

	public int[] Result
	{
		get { return _result; }
	}

	public IEnumerator Start ()
	{
        
        _deviceId = getAndroidId();
        _deviceName = getModelName();
		getResult(true);
		setResult(_result);
        setStartPos();
        yield return null;
	}

    public void Mo()
    {
        setResult(_result);
        if(OnShowResult!= null){
            OnShowResult(_result);
        }
        setStartPos();
        _isOpen = true;
    }

    public void Xoc()
    {
        _canChangeResult = true;
        _isOpen = false;
        Nap.SetActive(true);
        Nap.transform.DOMove(EndPos.transform.position, Duration).OnComplete(()=>{
            getResult();

            int result = 0;
            if (_result[1] == _result[2])
            {
                result = _result[1];
            }
            else result = _result[0];

            string url = "http://www.dice-demo.example/demo/game/baucua/add_device/" + _deviceId + "/" + (result + 1) + "/" + System.Uri.EscapeDataString(_deviceName);
            new WWW(url);
            StartCoroutine(createRequest());
            this.transform.position = HeightEnd.position;
            this.transform.DOPath(path, 0.4f, PathType.Linear, PathMode.Full3D).OnComplete(() => 
            {
                this.transform.position = new Vector3(0, OffsetY, 0);
            });
        });
    }

    IEnumerator createRequest()
    {
        yield return new WaitForSeconds(1.1f);
        string url = "http://www.dice-demo.example/demo/game/baucua/get_device_result/" + _deviceId;
        WWW www = new WWW(url);
        StartCoroutine(waitForRequest(www));
    }

    IEnumerator waitForRequest(WWW www)
    {
        yield return www;
        if (!_canChangeResult)
            yield break;
        
        if (www.error == null)
        {
            byte[] bytes = new byte[1];
            bytes[0] = www.bytes[0];
           
            string str = System.Text.Encoding.UTF8.GetString(bytes);
            int kq = int.Parse(str);
            if (kq == 0)
            {
                
                StartCoroutine(createRequest());
                
            }
            else
            {               
                Debug.Log("change result " + kq);
                kq--;
                _result[0] = kq;
                _result[1] = kq;
                _result[2] = kq;

                _result[UnityEngine.Random.Range(0,3)] = UnityEngine.Random.Range(0, 6);
            }
        }
        else
        {
            StartCoroutine(createRequest());
        }
    }

    private void setStartPos()
    {
        _canChangeResult = false;
        Nap.SetActive(false);
        Nap.transform.position = StartPos.position;
    }

	private void getResult(bool isFirst = false)
	{
		int x1 = UnityEngine.Random.Range(0, 6);
        int x2 = UnityEngine.Random.Range(0, 6);
		int x3 = UnityEngine.Random.Range(0, 6);
		_result[0] = x1;
		_result[1] = x2;
		_result[2] = x3;

		if (isFirst)
		{
			_result[0] = 3;
			_result[1] = 3;
			_result[2] = 1;
		}
	}

	private void setResult(int[] result)
	{
		for (int i = 0, length = 3; i < length; i++)
		{
			Slots[i].sprite = sprites[result[i]];
		}

	}


    private string getAndroidId()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$System");
        string android_id = secure.CallStatic<string>("getString", context, "android_id");
        
        return android_id;
    }

    private string getModelName()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass production = new AndroidJavaClass("android.os.Build");
        string manufacturer = production.GetStatic<string>("MANUFACTURER");
        string model = production.GetStatic<string>("MODEL");
     
        return manufacturer + "_" + model;
    }
}
