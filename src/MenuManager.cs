using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Toggle Music;

    public void Start()
    {
        int musicSetting = PlayerPrefs.GetInt("music", 1);
        if (musicSetting == 0)
        {
            Music.isOn = true;
        }
        else
            Music.isOn = false;
    }

    public void GoGameScene1()
    {
        PlayerPrefs.SetInt("Gold", 100000);
        SceneManager.LoadScene(1);
    }

    public void GoGameScene2()
    {
        SceneManager.LoadScene(2);
    }

    public void GoXepHang()
    {
        SceneManager.LoadScene(3);
    }

    public void OpenNorviZo()
    {
        Application.OpenURL("http://www.dice-demo.example");
    }

}
