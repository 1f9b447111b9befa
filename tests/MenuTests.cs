/*
 * Checks the menu pages. AboutUsPage's link buttons open their links, some with a button sound and
 * some without. The home button returns to the main menu. UIManager switches pages, hiding the
 * current page before the new one plays its show clip, then its idle clip, and a hide clip on the
 * way out. A page with fewer than two clips hides at once. Page builds an about-us page, UIManager
 * gets its pages array by field name, and Seen and Sounds return only output printed since the
 * last read.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
    [Fact]
    public void AboutUsLinks() {
        Game<Boomerang>(PlayerType.Boomerang);
        AboutUsPage page = Page(3);
        page.newsletterLink = "news";
        page.checkGamesLink = "games";
        page.feedbackLink = "feedback";
        Host.Load();
        Seen();
        // Each entry pairs a button with the link it must open and whether a button sound must be
        // printed with it: the three built-in links play the sound, while the three set on the
        // page do not.
        var presses = new (Action press, string link, bool sound)[] {
            (page.OnFacebookBtn, "https://www.facebook.com/ExampleGameStudio/", true), (page.OnInstagramBtn, page.instagramPage, true),
            (page.OnCheckOutButton, "https://play.google.com/store/apps/developer?id=ExampleGameStudio", true), (page.OnNewsletterButton, "news", false),
            (page.OnCheckGamesButton, "games", false), (page.OnFeedbackButton, "feedback", false) };
        foreach (var press in presses) {
            press.press();
            string seen = Seen();
            Assert.Contains("link: " + press.link + "\n", seen);
            Assert.Equal(press.sound, seen.Contains("sound: button"));
        }
    }

    [Fact]
    public void BackFromAPage() {
        Game<Boomerang>(PlayerType.Boomerang);
        AboutUsPage page = Page(3);
        // The page sits at index 2, the slot UIIndex.AboutUs is expected to select.
        UIManager ui = Add<UIManager>(new GameObject("UI"), "pages", new AbstractMenuPage[] { null, null, page, null });
        Host.Load();
        ui.ShowPage((int)UIIndex.AboutUs);
        Host.Frame(30);
        Seen();
        page.HomeButton();
        Assert.Equal(new[] { "button" }, Sounds());
        Host.Frame(30);
        Assert.False(Get<GameObject>(page, "container").activeSelf);
        // The button sound plays at once; 0.6 s later the page's container is off and the main
        // menu is the current page.
        Assert.Equal((int)UIIndex.MainMenu, ui.currentPageIndex);
    }

    [Fact]
    public void PageShowAndHideAnimation() {
        AboutUsPage menu = Page(3);
        AboutUsPage about = Page(3);
        Animation panel = about.panelAnimation;
        UIManager ui = Add<UIManager>(new GameObject("UI"), "pages", new AbstractMenuPage[] { menu, null, about, null });
        Host.Load();
        ui.ShowPage((int)UIIndex.AboutUs);
        // The first line printed is the menu page at index 0 hiding.
        Assert.Equal("animation: hide\n", Seen());
        Assert.False(Get<GameObject>(about, "container").activeSelf);
        Host.Frame(30);
        // The new page's container stays off until the old page has hidden, then it shows.
        Assert.True(Get<GameObject>(about, "container").activeSelf);
        Assert.True(panel.IsPlaying("show"));
        Host.Frame(30);
        // Once the show clip ends, the idle clip follows.
        Assert.True(panel.IsPlaying("idle"));

        ui.BackPage();
        Assert.True(panel.IsPlaying("hide"));
        Host.Frame(30);
        Assert.False(Get<GameObject>(about, "container").activeSelf);
        // BackPage hides this page and, after the hide clip, shows the menu page again.
        Assert.True(menu.panelAnimation.IsPlaying("show"));

        // Hidden during its show clip, the page plays no idle clip after the hide clip.
        Host.Frame(30);
        about.Show();
        Host.Frame(5);
        Seen();
        about.Hide(null);
        Host.Frame(60);
        // Five frames into the show clip, Hide prints only the hide clip, even 1.2 s later.
        Assert.Equal("animation: hide\n", Seen());
    }

    [Fact]
    public void APageWithFewerThanTwoClipsHidesAtOnce() {
        AboutUsPage page = Page(1);
        Host.Load();
        page.Show();
        bool hidden = false;
        page.Hide(() => hidden = true);
        // The callback runs before Hide returns, with no clip to wait for.
        Assert.True(hidden);
        Assert.False(Get<GameObject>(page, "container").activeSelf);
    }
}
