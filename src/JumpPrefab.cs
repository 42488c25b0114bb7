/*
 * Starts play at a fixed level and jump. StartLevelAtJump puts the Game script into classic mode,
 * hands it Level and jumpNumber, switches cameras and plays a sound. It then cross-fades the
 * LevelSelect panel out and the in-game panel in over 0.5 s, using iTween value tweens that call
 * SetValue, SetValue2 and SetPanelTodisabled back by name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class JumpPrefab : MonoBehaviour
{

    public int Level;  //set bu the game script
    public int jumpNumber;
    public Game gameScript;
    public GameObject camera3;
    public Camera1 camera1script;
    public MenuCamera menuCamScript;
    public AudioClip sound;
    public AudioSource musicsource;
    public GameObject darkPanel;
    public GameObject levelPanel;
    public GameObject inGamePanel;
    public GameObject[] menuplayers;
    public int menuplayerscount;


    // Start is called before the first frame update
    void Start()
    {
        darkPanel = GameObject.Find("Dark");
        levelPanel = GameObject.Find("LevelSelect");
        // Read from gameScript, so that reference must be assigned before Start runs.
        inGamePanel = gameScript.inGamePanel;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void StartLevelAtJump()
    {
        DOTween.CompleteAll();
        gameScript.DisableMenuPlayers();
        gameScript.gameMode = Game.TypeOfGame.Classic;
        gameScript.HealthGroup.SetActive(false);
        gameScript.classicmodeuibuttons.SetActive(true);
        gameScript.inGamePanelCG.interactable = true;
        gameScript.resetmultiplier();
        // Level is stored on the Game script before SetUpGame and NextJump are called with the
        // same level and jumpNumber.
        gameScript.Level = Level;
        gameScript.SetUpGame(Level);
        gameScript.NextJump(jumpNumber);
        gameScript.SwitchCameras();
        musicsource.Stop();
        gameScript.source.PlayOneShot(sound);
        // Both fades start together and run over the same 0.5 s.
        FadeOut();
        FadeIn();
        inGamePanel.SetActive(true);
    }
    void FadeOut()
    {
        // iTween invokes the onupdate and oncomplete handlers by method name on this gameObject,
        // so renaming SetValue or SetPanelTodisabled breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdate", "SetValue", "time", .5, "oncomplete", "SetPanelTodisabled"));
    }
    void SetValue(float alpha)
    {
        levelPanel.GetComponent<CanvasGroup>().alpha = alpha;
    }
    void FadeIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "SetValue2", "time", .5));
        // Pins alpha to exactly 1 half a second after the 0.5 s fade-in ends.
        Invoke("setPanelAlpha", 1f);
    }
    void setPanelAlpha()
    {
        inGamePanel.GetComponent<CanvasGroup>().alpha = 1;
    }
    void SetValue2(float alpha)
    {
        inGamePanel.GetComponent<CanvasGroup>().alpha = alpha;
    }
    void SetPanelTodisabled()
    {
        levelPanel.SetActive(false);
    }
}
