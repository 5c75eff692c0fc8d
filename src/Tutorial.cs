/*
 * Builds the tutorial panel under GUIGroup at start and hides its three markers, and TutorialStep
 * then shows or hides them as the steps arrive.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
  public GameObject tutorialPanelPref;
  public GameObject tutorialIcon1;
  public GameObject Arrow;
  public GameObject CursorArrow;
  void Start()
  {
    // チュートリアルパネルを生成。親は GUIGroup。
    GameObject go = (GameObject) Instantiate(tutorialPanelPref);
    go.transform.parent = GameObject.Find("GUIGroup").transform;
    // Scale and position are reset because reparenting keeps the world transform.
    go.transform.localScale = new Vector3(1f, 1f, 1f);
    go.transform.localPosition = Vector3.zero;
    
    // Found by name after the panel exists, replacing any inspector values; a missing object makes
    // SetActive throw.
    tutorialIcon1 = GameObject.Find("TutorialIcon1");
    tutorialIcon1.SetActive(false);
    Arrow = GameObject.Find("Arrow");
    Arrow.SetActive(false);
    CursorArrow = GameObject.Find("CursorArrow");
    CursorArrow.SetActive(false);

  }

  void Update() {
  
  }

  void TutorialStep(string[] args) {
    // Needs at least five args. Unknown steps do nothing, and step 2 also starts the camera move.
    string step = args[4];
    switch (step) {
    case "1":
      tutorialIcon1.SetActive(true);
      break;
    case "2":
      tutorialIcon1.SetActive(false);
      LevelOpening.instance.StartCameraMove();
      break;
    case "3":
      Arrow.SetActive(true);
      CursorArrow.SetActive(true);
      break;
    case "4":
      Arrow.SetActive(false);
      CursorArrow.SetActive(false);
      break;
    }
  }
}
