/*
 * Controls one star slot made of a word label, a star image, an effect object and a background.
 * ShowObject and HideObject serve in-game display, while ShowObjectEndScreen and
 * HideObjectEndScreen serve the win screen, where the caller's flag picks the star or the no-star
 * sound. wordLable may be unassigned, so every write to it is checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarObject : MonoBehaviour
{
    [SerializeField]
    private Image star;

    [SerializeField]
    private Text wordLable;

    [SerializeField]
    private GameObject effect;

    [SerializeField]
    private GameObject backGround;


    public void ShowObject(bool showStar = false, string word = "")
    {
        this.gameObject.SetActive(true);
        if (showStar)
        {
            if (wordLable != null)
            {
                wordLable.text = word.ToUpper();
            }
            star.gameObject.SetActive(showStar);
            // With a star the effect is switched off; without one, neither star nor effect is
            // touched and only the label is cleared.
            effect.SetActive(!showStar);
        }
        else if (wordLable != null)
        {
            wordLable.text = string.Empty;
        }


    }

    public void ShowObjectEndScreen(bool showStar = false, string word = "")
    {
        this.gameObject.SetActive(true);
        // Effect and background are switched on before the branch, so both show whether or not the
        // star does.
        effect.SetActive(true);
        backGround.SetActive(true);
        if (showStar)
        {
            if (wordLable != null)
            {
                wordLable.text = word.ToUpper();
            }
            star.gameObject.SetActive(showStar);
            AudioScript.instance.PlayEndStar();
        }
        else
        {
            if (wordLable != null)
            {
                wordLable.text = string.Empty;
            }
            AudioScript.instance.PlaySound(5);
        }
    }

    public void HideObjectEndScreen()
    {
        // Keeps the slot active and hides only its background, leaving star, effect and label as
        // they were.
        this.gameObject.SetActive(true);
        backGround.SetActive(false);
    }

    public void HideObject()
    {
        // The effect object is not reset here; only the star and label are cleared.
        this.gameObject.SetActive(false);
        HideStar();
        if (wordLable != null)
        {
            wordLable.text = string.Empty;
        }
    }

    public void ShowStar(bool playAnimation = false)
    {
        star.gameObject.SetActive(true);
        effect.SetActive(playAnimation);

    }

    public void HideStar()
    {
        star.gameObject.SetActive(false);
    }
}
