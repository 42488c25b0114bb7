/*
 * Drives the main menu's mode and level-select screens. MaintoLevel and MaintoArcadeLevel slide
 * the title away and bring in one of two panel parents. The matching SetUp method then refills
 * levelPanels from that parent's children, and onLevelPanel is restored from the mode's saved
 * value. NextLevelPanel and BackLevelPanel then carousel through levelPanels with DOTween slides,
 * wrapping at both ends, and copy the new position back into the active mode's field. PanelToMain
 * reverses the process, and the *Gone callbacks deactivate objects once their slide-out tweens
 * finish.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuButtons : MonoBehaviour
{

    public GameObject titlepanel;
    public GameObject levelpanelparent;
    public GameObject arcadeLevelPanelParent;
    public GameObject darkpanel;
    /// <summary>
    /// Holds one panel per level, taken from the children of whichever parent was last set up.
    /// Index is onLevelPanel - 1.
    /// </summary>
    public GameObject[] levelPanels;
    public MenuCamera cameraScript1;
    public Camera1 cameraScript2;
    public Game gamescript;
    public int NumberOfLevels = 8;
    /// <summary>
    /// One-based number of the panel on screen, kept between 1 and NumberOfLevels by the
    /// wrap-around in NextLevelPanel and BackLevelPanel.
    /// </summary>
    public int onLevelPanel = 1;
    /// <summary>
    /// Each mode remembers its last viewed panel so re-entering that mode reopens the same one.
    /// </summary>
    public int onLevelArcade = 1;
    public int onLevelClassic = 1;
    /// <summary>
    /// Zero-based index of the panel that was leaving during the last navigation; disableLevelPanel
    /// uses it.
    /// </summary>
    public int onlevelTemp;
    /// <summary>
    /// On-screen anchor. Incoming panels start 1600 units to one side of it, and outgoing panels
    /// end 1600 units to the other side.
    /// </summary>
    public GameObject inPoint;



    void Start()
    {
        // Overrides any inspector value, so the layout always expects exactly 8 panels.
        NumberOfLevels = 8;
        Debug.Log(NumberOfLevels);

        levelPanels = new GameObject[NumberOfLevels];
        // Passing true includes inactive children, so hidden panels are still found. The parent
        // needs at least 8 of them, or the copy loop throws IndexOutOfRangeException.
        MenuLevelPanel[] panels = levelpanelparent.GetComponentsInChildren<MenuLevelPanel>(true);

        for (int i = 0; i <= NumberOfLevels - 1; i++)
        {
            levelPanels[i] = panels[i].gameObject;
        }
    }

    void onEnable()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Repoints levelPanels at the arcade parent's ArcadeMenuLevelPanel children, so the same
    /// navigation methods work for either mode.
    /// </summary>
    void SetUpForArcadeLevelSelect()
    {
        NumberOfLevels = 8;

        levelPanels = new GameObject[NumberOfLevels];
        ArcadeMenuLevelPanel[] panels = arcadeLevelPanelParent.GetComponentsInChildren<ArcadeMenuLevelPanel>(true);

        for (int i = 0; i <= NumberOfLevels - 1; i++)
        {
            levelPanels[i] = panels[i].gameObject;
        }
    }

    void SetUpForLevelSelect()
    {
        NumberOfLevels = 8;

        levelPanels = new GameObject[NumberOfLevels];
        MenuLevelPanel[] panels = levelpanelparent.GetComponentsInChildren<MenuLevelPanel>(true);

        for (int i = 0; i <= NumberOfLevels - 1; i++)
        {
            levelPanels[i] = panels[i].gameObject;
        }
    }

    /// <summary>
    /// Decides the mode by which parent is active. When arcade is inactive the classic field is
    /// updated, even if neither parent is showing.
    /// </summary>
    public void setOnLevelForModes()
    {
        if (arcadeLevelPanelParent.activeSelf)
        {
            onLevelArcade = onLevelPanel;
        }
        else
        {
            onLevelClassic = onLevelPanel;
        }
    }

    public void NextLevelPanel()
    {
        // Captured before onLevelPanel changes, so the OnComplete closure deactivates the panel
        // that left rather than the one arriving.
        GameObject outgoing = levelPanels[onLevelPanel - 1];

        // Example with 8 panels on panel 3: index 3 slides in from the right, index 2 slides out
        // to the left, and onLevelPanel becomes 4. On panel 8 the else branch brings in index 0
        // and resets to 1.
        if (onLevelPanel < NumberOfLevels)
        {
            levelPanels[onLevelPanel].SetActive(true);
            levelPanels[onLevelPanel].transform.position = inPoint.transform.position + Vector3.right * 1600f;
            onlevelTemp = onLevelPanel - 1;
            levelPanels[onLevelPanel].transform.DOMove(inPoint.transform.position, 0.25f).SetEase(Ease.OutCubic);
            // The outgoing tween has no ease set, unlike the incoming one, and both last 0.25
            // seconds.
            levelPanels[onLevelPanel - 1].transform.DOMove(inPoint.transform.position + Vector3.left * 1600f, 0.25f).OnComplete(() => outgoing.SetActive(false));

            onLevelPanel += 1;
            Debug.Log(onLevelPanel);
        }
        else
        {
            levelPanels[0].SetActive(true);
            levelPanels[0].transform.position = inPoint.transform.position + Vector3.right * 1600f;
            onlevelTemp = onLevelPanel - 1;
            levelPanels[0].transform.DOMove(inPoint.transform.position, 0.25f).SetEase(Ease.OutCubic);
            levelPanels[onLevelPanel - 1].transform.DOMove(inPoint.transform.position + Vector3.left * 1600f, 0.25f).OnComplete(() => outgoing.SetActive(false));

            onLevelPanel = 1;
            Debug.Log(onLevelPanel);
        }

        // Runs after the counter moves, so the mode field stores the new panel number.
        setOnLevelForModes();
    }

    public void BackLevelPanel()
    {
        // Mirror of NextLevelPanel: the incoming panel enters from the left and the outgoing one
        // leaves to the right.
        GameObject outgoing = levelPanels[onLevelPanel - 1];

        // Example on panel 3: index 1 slides in and onLevelPanel becomes 2. On panel 1 it wraps to
        // index NumberOfLevels - 1 and sets onLevelPanel to NumberOfLevels.
        if (onLevelPanel > 1)
        {
            levelPanels[onLevelPanel - 2].SetActive(true);
            levelPanels[onLevelPanel - 2].transform.position = inPoint.transform.position + Vector3.left * 1600f;
            onlevelTemp = onLevelPanel - 1;
            levelPanels[onLevelPanel - 2].transform.DOMove(inPoint.transform.position, 0.25f).SetEase(Ease.OutCubic);
            levelPanels[onLevelPanel - 1].transform.DOMove(inPoint.transform.position + Vector3.right * 1600f, 0.25f).OnComplete(() => outgoing.SetActive(false));

            onLevelPanel -= 1;

            Debug.Log(onLevelPanel);
        }
        else
        {
            levelPanels[NumberOfLevels - 1].SetActive(true);
            levelPanels[NumberOfLevels - 1].transform.position = inPoint.transform.position + Vector3.left * 1600f;
            onlevelTemp = onLevelPanel - 1;
            levelPanels[NumberOfLevels - 1].transform.DOMove(inPoint.transform.position, 0.25f).SetEase(Ease.OutCubic);
            levelPanels[onLevelPanel - 1].transform.DOMove(inPoint.transform.position + Vector3.right * 1600f, 0.25f).OnComplete(() => outgoing.SetActive(false));

            onLevelPanel = NumberOfLevels;
            Debug.Log(onLevelPanel);
        }
        setOnLevelForModes();
    }

    /// <summary>
    /// Hides the panel recorded as outgoing by the last Next or Back call.
    /// </summary>
    public void disableLevelPanel()
    {
        levelPanels[onlevelTemp].SetActive(false);
    }

    ///////////////////////////////////////////// Going from Main Menu to Panels /////////////////////////////////////////////
    public void MaintoLevel()
    {
        // Sets the game mode before any panel is shown. The title is deactivated only when its
        // slide-down completes, in TitleGone.
        gamescript.gameMode = Game.TypeOfGame.Classic;
        titlepanel.transform.DOLocalMove(Vector3.down * 500, .25f).OnComplete(TitleGone);
        // The parent is activated before SetUpForLevelSelect so that activeSelf already reads true
        // when setOnLevelForModes checks it later.
        levelpanelparent.SetActive(true);

        SetUpForLevelSelect();
        onLevelPanel = onLevelClassic;
        // Restores full opacity if an earlier transition left the parent faded out.
        if (levelpanelparent.GetComponent<CanvasGroup>().alpha <= 0)
        {
            levelpanelparent.GetComponent<CanvasGroup>().alpha = 1;
        }
        levelpanelparent.transform.position = inPoint.transform.position;
        // With From(), the parent is snapped to the target and then tweened back, so it slides in
        // from 300 units right of inPoint to inPoint over 0.5 seconds.
        levelpanelparent.transform.DOMove(inPoint.transform.position + Vector3.right * 300, 0.5f).From();

    }

    public void PanelToMain()
    {
        // Finishes every running tween at once, firing their OnComplete callbacks, so no slide
        // left over from panel navigation fights the return animation.
        DOTween.CompleteAll();
        if (titlepanel.activeSelf == false)
        {
            titlepanel.SetActive(true);
        }

        // The title is placed straight back at the anchor with no tween.
        titlepanel.transform.position = inPoint.transform.position;

        // Both parents are sent down and deactivated on completion, whichever mode was open.
        arcadeLevelPanelParent.transform.DOLocalMove(Vector3.down * 500, .25f).OnComplete(ArcadeGone);
        levelpanelparent.transform.DOLocalMove(Vector3.down * 500, .25f).OnComplete(LevelGone);
    }

    public void MaintoArcadeLevel()
    {
        gamescript.gameMode = Game.TypeOfGame.Arcade;
        titlepanel.transform.DOLocalMove(Vector3.down * 500, .25f).OnComplete(TitleGone);
        arcadeLevelPanelParent.SetActive(true);

        SetUpForArcadeLevelSelect();
        onLevelPanel = onLevelArcade;
        if (arcadeLevelPanelParent.GetComponent<CanvasGroup>().alpha <= 0)
        {
            arcadeLevelPanelParent.GetComponent<CanvasGroup>().alpha = 1;
        }
        arcadeLevelPanelParent.transform.position = inPoint.transform.position;
        arcadeLevelPanelParent.transform.DOMove(inPoint.transform.position + Vector3.right * 300, 0.5f).From();
    }

    ///////////////////////////////////////////// Going from Enter Mode Panels Main Menu /////////////////////////////////////////////
    public void TitleGone()
    {
        titlepanel.SetActive(false);
    }

    public void ArcadeGone()
    {
        arcadeLevelPanelParent.SetActive(false);
    }

    public void LevelGone()
    {
        levelpanelparent.SetActive(false);
    }

}
