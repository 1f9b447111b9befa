using UnityEngine;

public class AboutUsPage : AbstractMenuPage {

    #region PRIVATE_VARIABLES
    public string newsletterLink;
    public string checkGamesLink;
    public string feedbackLink;
    #endregion

    #region PUBLIC_VARIABLES
    public string androidPage = "https://play.google.com/store/apps/developer?id=ExampleGameStudio";
    public string iosPage = "http://appstore.com/examplegamestudio";
    public string facebookPage = "fb://page/100000000000000";
    public string instagramPage = "instagram://user?username=examplegamestudio";
    #endregion

    #region METHODS
    /// <summary>
    /// Called when facebook/ioshare button is pressed
    /// </summary>
    public void OnFacebookBtn() {
        GameManager.Instance.audioManager.PlayButtonSound();
        // Uses a fixed web link, not the facebookPage field.
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
    }

    /// <summary>
    /// Called when instagram button is pressed
    /// </summary>
    public void OnInstagramBtn() {
        GameManager.Instance.audioManager.PlayButtonSound();
        Application.OpenURL(instagramPage);
    }

    /// <summary>
    /// Called when check out button is pressed
    /// </summary>
    public void OnCheckOutButton() {
        GameManager.Instance.audioManager.PlayButtonSound();
        #if UNITY_IPHONE
        Application.OpenURL(iosPage);
        #else
        Application.OpenURL(androidPage);
        #endif
    }

    /// <summary>
    /// Called when user goes back to main menu
    /// </summary>
    public void HomeButton() {
        GameManager.Instance.audioManager.PlayButtonSound();
        UIManager.Instance.BackPage();
    }

    /// <summary>
    /// These three handlers play no button sound, unlike the others.
    /// </summary>
    public void OnNewsletterButton() {
        Application.OpenURL(newsletterLink);
    }

    public void OnCheckGamesButton() {
        Application.OpenURL(checkGamesLink);
    }

    public void OnFeedbackButton() {
        Application.OpenURL(feedbackLink);
    }
    #endregion
}
