/*
 * Drives the settings panel. Open syncs the two toggles with AudioScript's current volumes, shows
 * the app version and slides the panel down into view with TweenPosition. Close slides it further
 * down out of sight, after which Finshed deactivates it. The toggle handlers write full or zero
 * volume back to AudioScript, and the remaining buttons open a web page or a prefilled mail draft
 * through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SettingsMenu : MonoBehaviour
{

    [SerializeField]
    private Toggle SfxToggle;
    [SerializeField]
    private Toggle MusicToggle;

    [SerializeField]
    private GameObject backGround;
    [SerializeField]
    private Text versions;

    public void Open()
    {
        if (!this.gameObject.activeSelf)
        {
            // Any volume above zero shows the toggle as on.
            SfxToggle.isOn = AudioScript.instance.CurrentSfxVolume > 0;
            MusicToggle.isOn = AudioScript.instance.CurrentMusicVolume > 0;
            versions.text = "Version: " + Application.version;
            this.gameObject.SetActive(true);
            TweenPosition tween = this.gameObject.GetComponent<TweenPosition>();
            if (tween == null)
            {
                tween = this.gameObject.AddComponent<TweenPosition>();
            }
            // Starting 2000 units above the origin makes the linear tween slide the panel down
            // into place.
            transform.position = new Vector3(0, +2000);
            tween.SetTween(new Vector3(0, 0), false, false);
            AudioScript.instance.PlaySound(0);
        }
    }

    public void Close()
    {
        // Only a panel resting exactly at y 0, with its opening slide done, can be closed, so a
        // tap during the slide-in is ignored.
        if (transform.position.y == 0)
        {
            TweenPosition tween = this.gameObject.GetComponent<TweenPosition>();
            if (tween == null)
            {
                tween = this.gameObject.AddComponent<TweenPosition>();
            }
            transform.position = new Vector3(0, 0);
            tween.SetTween(new Vector3(0, -2000), false, false, Finshed);
            AudioScript.instance.PlaySound(1);
        }
    }

    public void Finshed()
    {
        this.gameObject.SetActive(false);
    }

    public void Privicy()
    {
        Application.OpenURL("http://valradorgames.com/privacy.html");
    }

    public void Contact()
    {
        string email = "support@valradorgames.com";
        string subject = MyEscapeURL("Word Tiles ValraDor");
        string body = MyEscapeURL("Your Message");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into "+", which mail clients may show literally, so they become
        // "%20"; "Your Message" turns into "Your%20Message".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void toggleSfxSound()
    {
        // Volume is only written while the panel is active, so a toggle change made before
        // SetActive in Open leaves AudioScript unchanged; the click sound plays either way.
        if (this.gameObject.activeSelf)
        {
            AudioScript.instance.CurrentSfxVolume = SfxToggle.isOn ? 1 : 0;
        }
        AudioScript.instance.PlaySound(0);
    }

    public void toggleMusicSound()
    {
        if (this.gameObject.activeSelf)
        {
            // Same rule as the sound-effects toggle: no volume write while the panel is inactive.
            AudioScript.instance.CurrentMusicVolume = MusicToggle.isOn ? 1 : 0;
        }
            AudioScript.instance.PlaySound(0);
    }

    public void OpenMoreGames()
    {
        Application.OpenURL("http://valradorgames.com");
    }

}
