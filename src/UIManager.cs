using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one menu page at a time and remembers the way back.
/// </summary>
public class UIManager : MonoBehaviour {

    #region PRIVATE_VARIABLES
    /// <summary>
    /// By UIIndex; a screen that is not in the scene stays empty.
    /// </summary>
    [SerializeField]
    private AbstractMenuPage[] pages;
    private Stack<int> previousPages = new Stack<int>();
    #endregion

    [HideInInspector]
    public int currentPageIndex = (int)UIIndex.MainMenu;

    private void Awake() {
        _instance = this;
    }

    /// <summary>
    /// Called by a menu button: hides the current page, then shows the new one.
    /// </summary>
    public void ShowPage(int _index) {
        previousPages.Push(currentPageIndex);
        ChangePage(_index);
    }

    /// <summary>
    /// Hides the current page, then shows the one before it.
    /// </summary>
    public void BackPage() {
        ChangePage(previousPages.Pop());
    }

    private void ChangePage(int _index) {
        AbstractMenuPage hiddenPage = pages[currentPageIndex];
        currentPageIndex = _index;

        if (hiddenPage != null)
            hiddenPage.Hide(ShowCurrentPage);
        else
            ShowCurrentPage();
    }

    private void ShowCurrentPage() {
        if (pages[currentPageIndex] != null)
            pages[currentPageIndex].Show();
    }

    #region SINGLETON_PATTERN
    private static UIManager _instance;

    public static UIManager Instance {
        get {
            return _instance;
        }
    }
    #endregion
}
