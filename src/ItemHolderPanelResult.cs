using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemHolderPanelResult : MonoBehaviour 
{
	public DiceController DiceController;
	public Image[] Images;
    public Sprite[] Sprites;

	// Use this for initialization
	public void Start ()
	{
		DiceController.OnShowResult += showResult;
        if (SceneManager.GetActiveScene().name == "Game1")
        {
            Debug.Log("game 1");
        }
        else if (SceneManager.GetActiveScene().name == "Game2")
        {
            showResult(new int[] { 3, 1, 0 });
        }
		
	}

	private void showResult(int[] result)
	{
		for (int i = 0; i < 3; i++)
		{
            Images[i].sprite = Sprites[result[i]];
		}
	}

}
