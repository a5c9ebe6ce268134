/*
 * Lets the player pick a ship colour from a palette. On start each child of colors is painted with
 * one palette entry and given a Button whose click stores that index and calls SetColor, which
 * tints the ship material, records the colour on GameManager and enlarges the chosen swatch.
 * Enabling the screen shows the ship and sets translated labels, and disabling hides it. Continue
 * plays the "out" animation, whose end event steps ScreensManager back one screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelector : MonoBehaviour
{
    public GameObject ship;

    public Transform colors;
    public Color[] color_palette;

    private int selected_color;

    private ScreensManager smanager;

    private Renderer rend;
    private Material mat;
    private int matID;
    // Start is called before the first frame update
    void Start()
    {

        smanager = transform.parent.GetComponent<ScreensManager>();

        rend = ship.GetComponent<Renderer>();
        mat = rend.materials[matID];
        SetColorPalette();
        SetColor();
    }

    private void OnEnable()
    {
        ship.SetActive(true);
        transform.Find("chose").GetComponent<Text>().text = GameManager.instance.currentLang.select_color.choose_color.ToUpper();
        transform.Find("continue/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot.ToUpper();
    }

    private void OnDisable()
    {
        ship.SetActive(false);
    }

    void SetColorPalette ()
    {
        for (int i = 0; i < color_palette.Length; i++)
        {
            Image img = colors.GetChild(i).GetComponent<Image>();
            img.color = color_palette[i];
            Button b = img.gameObject.AddComponent<Button>();
            // Copying i into id gives each listener its own index; capturing i would leave every
            // button reading the loop's final value.
            int id = i;
            b.onClick.AddListener(() => { selected_color = id; SetColor(); });
        }
    }

    void SetColor ()
    {
        mat.color = color_palette[selected_color];
        rend.materials[matID] = mat;
        GameManager.instance.shipColor = color_palette[selected_color];
        for (int i = 0; i < color_palette.Length; i ++)
        {
            Transform child = colors.GetChild(i);
            if (i != selected_color)
            {
                child.localScale = Vector3.one;
            }
            else
            {
                child.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
        }
    }

    public void OnClickContinue ()
    {
        GetComponent<Animator>().SetTrigger("out");
    }

    public void OnAnimationEnd ()
    {
        smanager.PrevScene();
    }
    
}
