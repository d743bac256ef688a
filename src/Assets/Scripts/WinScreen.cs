/*
 * Runs the level-complete screen. OpenWinScreen moves the played tiles into its own container,
 * stores the level and ids, and starts the win animation. AnimationFinished starts ShowStars,
 * which reveals one StarObject per extra word using GameSave for star or no star, then triggers an
 * interstitial and the button animation. NextLevel moves to the next level, the next pack or the
 * final screen, with the rate prompt between pack 0 and pack 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class WinScreen : MonoBehaviour
{
    [SerializeField]
    private RectTransform gameTiles;
    [SerializeField]
    private RectTransform restartButton;
    [SerializeField]
    private RectTransform nextLevelButton;
    [SerializeField]
    private StarObject[] Stars;

    [SerializeField]
    public int mypackId;
    [SerializeField]
    public int mylevelId;
    [SerializeField]
    public Animation WinAnin;
    [SerializeField]
    public level thisLevel;

    [SerializeField]
    public GameObject finalScreen;
    [SerializeField]
    private RateScript rate;

    public void OpenWinScreen(List<Tile> tilesInPlay, level theLevel, int packId, int levelId)
    {
        this.gameObject.SetActive(true);
        foreach (Tile t in tilesInPlay)
        {
            t.transform.SetParent(gameTiles);
            t.MoveTileEnd();
        }
        restartButton.gameObject.SetActive(false);
        // The restart button shows only when the level has extra words and the first one is not
        // empty.
        if (theLevel.extraWords.Length > 0 && theLevel.extraWords[0] != string.Empty)
        {
            restartButton.gameObject.SetActive(true);
        }

        thisLevel = theLevel;

        mylevelId = levelId;
        mypackId = packId;

        WinAnin.Play("WinScreenANi");

        AudioScript.instance.PlaySound(6);
    }

    public void NextLevel()
    {
        // e.g. with 10 levels in the pack, levelId 8 opens level 9, while levelId 9 falls through
        // to the pack check.
        if (WordGameManager.instance.data.packs[mypackId].levels.Length > mylevelId+1)
        {
            WordGameManager.instance.OpenGame(mylevelId + 1, mypackId);
            AudioScript.instance.PlayMenuForward();
        }
        else if (WordGameManager.instance.data.packs.Length > mypackId +1)
        {
            // Leaving pack 0 goes through the rate prompt, and RateCallback opens level 0 of pack
            // 1 when it closes, or at once if the rating key is already saved.
            if(mypackId == 0)
            {
                mypackId = 1;
                mylevelId = 0;
                rate.OpenRateScreen(RateCallback);
            }
            else
            {
                WordGameManager.instance.OpenGame(0, mypackId + 1);
            }
          
        }
        else
        {
            finalScreen.SetActive(true);
        }
        // Plays after every branch, including the final screen.
        AudioScript.instance.PlayMenuForward();
    }

    public void RateCallback()
    {
        WordGameManager.instance.OpenGame(0, mypackId);
    }
   public void InterAdTrigger()
    {
        InterControler.ShowInt();
    }

    public void Close()
    {
        // Destroys every tile moved here, and HideObject resets each star for the next win.
        foreach (Tile t in gameTiles.transform.GetComponentsInChildren<Tile>())
        {
            Destroy(t.gameObject);
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].HideObject();
        }
        this.gameObject.SetActive(false);
    }

    public void MainMenu()
    {
        Close();
    }

    public void AnimationFinished()
    {
        StartCoroutine(ShowStars());
    }


    public IEnumerator ShowStars()
    {
        yield return new WaitForEndOfFrame();
        float starTime = 0.8f;
        // Uses the same non-empty check as the restart button; without extra words only the delay,
        // interstitial and button animation run.
        if (thisLevel.extraWords.Length > 0 && thisLevel.extraWords[0] != string.Empty)
        {
            for (int w = 0; w < thisLevel.extraWords.Length; w++)
            {
                // Stars must have at least as many entries as extraWords.
                Stars[w].HideObjectEndScreen();
            }
            AudioScript.instance.StartStars();
            for (int i = 0; i < thisLevel.extraWords.Length; i++)
            {
                // Empty entries get no reveal and no delay; e.g. words a, empty, b reveal slots 0
                // and 2, each after 0.8 s.
                if (thisLevel.extraWords[i] != string.Empty)
                {
                    yield return new WaitForSeconds(starTime);

                    // GameSave decides, per pack, level and index, whether this slot shows its
                    // star or the no-star variant.
                    Stars[i].ShowObjectEndScreen(GameSave.instance.ExtraWordCheck(mypackId, mylevelId, i), thisLevel.extraWords[i]);
                }
            }
        }

        yield return new WaitForSeconds(starTime);
        InterAdTrigger();
        WinAnin.Play("WinButtonAni");
    }
}
