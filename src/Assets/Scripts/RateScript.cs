/*
 * Shows a two-step rating prompt until a "rate" key is saved in PlayerPrefs. The first Accept
 * changes the question, and the second Accept opens the store page on Android and closes the
 * panel. Opening and closing scale the panel with a ScaleImage component. Closing also saves the
 * key, so later OpenRateScreen calls skip the panel and run their callback at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class RateScript : MonoBehaviour
{

    [SerializeField]
    private Text Data;
    [SerializeField]
    private Text Data2;
    [SerializeField]
    private RectTransform trans;

    /// <summary>
    /// True while the first question is shown; Accept uses it to choose between moving to the
    /// second question and finishing.
    /// </summary>
    private bool isDoYouLikeScreen;
    private Action theRateCallback;


    public void OpenRateScreen(Action rateCallback)
    {
        if (!PlayerPrefs.HasKey("rate"))
        {
            // A repeat open while the panel is active does nothing, so the stored callback is not
            // replaced mid-prompt.
            if (!gameObject.activeSelf)
            {
                theRateCallback = rateCallback;
                AudioScript.instance.PlaySound(0);
                this.gameObject.SetActive(true);
                Data.text = "Are you enjoying";
                Data2.text = "<b>Word Tiles?</b>";
                ScaleImage tween = this.gameObject.GetComponent<ScaleImage>();
                if (tween == null)
                {
                    tween = this.gameObject.AddComponent<ScaleImage>();
                }
                // ScaleImage removes itself when its tween ends, which is why it is looked up and
                // added again if missing.
                tween.SetTweenFowrad(trans);
                isDoYouLikeScreen = true;
            }
        }
        else
        {
            rateCallback.Invoke();
        }
    }


    public void Accept()
    {
        if (isDoYouLikeScreen)
        {
            Data.text = "Would you like";
            Data2.text = "<color=#ffffff>to rate us?</color>";
            isDoYouLikeScreen = false;

        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=com.valradorgames.wordtiles");
            }
            CloseRateScreen();
        }
    }

    public void CloseRateScreen()
    {
        ScaleImage tween = this.gameObject.GetComponent<ScaleImage>();
        if (tween == null)
        {
            tween = this.gameObject.AddComponent<ScaleImage>();
        }
        tween.SetTweenBack(trans, HideRate);
        AudioScript.instance.PlaySound(1);
        // Every close, whether from Accept or a decline button, saves the key, so the prompt is
        // offered only once.
        PlayerPrefs.SetInt("rate", 1);
        PlayerPrefs.Save();
        // Runs at once while the scale-down tween is still playing; HideRate deactivates the panel
        // only when that tween finishes.
        theRateCallback.Invoke();
    }

    private void HideRate()
    {
        this.gameObject.SetActive(false);
    }



}
