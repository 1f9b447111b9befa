/// <summary>
/// The menu pages, by their place in UIManager's pages.
/// </summary>
public enum UIIndex {
    MainMenu,
    Shop,
    AboutUs,
    Language
}
