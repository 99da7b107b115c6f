using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades to black with its TweenAlpha, then loads the chosen scene; none chosen means the main
/// menu, opened in the office.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public static LevelLoader Instance { get; private set; }
    private string sceneName;

    void Awake()
    {
        Instance = this;
        GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(LoadScene));
    }

    public void Load(string scene)
    {
        sceneName = scene;
        TweenAlpha fade = GetComponent<TweenAlpha>();
        fade.ResetToBeginning();
        fade.PlayForward();
    }

    private void LoadScene()
    {
        if (sceneName == null)
        {
            PlayerPrefs.SetString("ToOffice", "True");
            sceneName = "Main Menu";
        }
        SceneManager.LoadScene(sceneName);
    }
}
