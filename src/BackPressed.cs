using UnityEngine;
using UnityEngine.SceneManagement;

public class BackPressed : MonoBehaviour {

    private class PositiveButtonListner : AndroidJavaProxy
    {
        private BackPressed mDialog;

        public PositiveButtonListner(BackPressed d) : base("android.content.DialogInterface$OnClickListener")
        {
            mDialog = d;
        }

        public void onClick(AndroidJavaObject obj, int value)
        {
            Application.Quit();
        }

    };

    private class NegativeButtonListner : AndroidJavaProxy
    {
        private BackPressed mDialog;

        public NegativeButtonListner(BackPressed d) : base("android.content.DialogInterface$OnClickListener")
        {
            mDialog = d;
        }

        public void onClick(AndroidJavaObject obj, int value)
        {
            mDialog.mYesPressed = false;
            mDialog.mNoPressed = true;
        }

    };

    private bool mYesPressed = false;
    private bool mNoPressed = false;
    public int IdxSceneLoad = -1;
    private string mMessage = "Bạn muốn thoát trò chơi?";

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Handler();
        }
    }

    public void Handler()
    {
        if (IdxSceneLoad == -1)
        {
            showDialog();
        }
        else{
            SceneManager.LoadScene(IdxSceneLoad);
        }
    }

    private void showDialog()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject ajc = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);
            ajc.Call<AndroidJavaObject>("setMessage", mMessage);

            ajc.Call<AndroidJavaObject>("setCancelable", true);
            ajc.Call<AndroidJavaObject>("setPositiveButton", "Đồng Ý", new PositiveButtonListner(this));
            ajc.Call<AndroidJavaObject>("setNegativeButton", "Không", new NegativeButtonListner(this));
            AndroidJavaObject alertDialog = ajc.Call<AndroidJavaObject>("create");
            alertDialog.Call("show");

        }));
    }

}
