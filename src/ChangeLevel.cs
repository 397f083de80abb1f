using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scene names must match build settings exactly, including the space in "Tutorial Final".
    /// </summary>
    public void levelSelection()
    {
        SceneManager.LoadScene("LevelSelection");
    }

    public void OpeningLevel()
    {
        SceneManager.LoadScene("OpeningScene");
    }

    public void Tutorial()
    {
        SceneManager.LoadScene("Tutorial Final");
    }
}
