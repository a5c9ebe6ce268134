using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads level scenes by name; the names must match scenes in the build.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnClickCor()
    {

        SceneManager.LoadScene("cor");
    }

    public void OnClickMusculus ()
    {
        SceneManager.LoadScene("musculus");
    }

}
