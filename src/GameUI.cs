/*
 * Runs the in-game HUD and registers itself on GameManager. Ship and scenery energy are shown as
 * fill ratios of their starting values; the scenery starts at 70% and refilling it to full wins,
 * while either falling below zero loses. Space or the on-screen shoot button sets shootDown, which
 * Update turns into repeated shots. Heal trades ship energy for scenery energy behind a cooldown,
 * and the sound toggles flip GameManager flags and have SoundsManager reapply volumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public float recoil;
    public float ShipEnergy;

    public float ScenaryEnergy;


    float shootCount;
    bool shootDown;

    float scEnergyInit;
    float shEnergyInit;

    Image scenaryBar;
    Image shipBar;
    RectTransform shipEnergy;

    Image blood;
    Image green;
    Image healOverlay;

    Transform t;

    Button heal;

    public PausePanelUI pausePanel;

    public WinUI winUI;

    public DamageManager shipDamage;

    public AudioSource healSound;
    public AudioSource healSoundAfter;

    private GameObject fxBar;
    private GameObject musicBar;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.gameUI = this;
        scEnergyInit = ScenaryEnergy;
        shEnergyInit = ShipEnergy;
        // Example: with ScenaryEnergy 100 in the inspector, scEnergyInit stays 100 and the level
        // starts at 70, so the bar shows 0.7.
        ScenaryEnergy = ScenaryEnergy * 0.7f;
        t = transform;
        heal = t.Find("heal").GetComponent<Button>();
        scenaryBar = t.Find("battery/bar").GetComponent<Image>();
        shipEnergy = t.Find("energy").GetComponent<RectTransform>();
        shipBar = t.Find("energy/bar").GetComponent<Image>();
        blood = t.Find("blood").GetComponent<Image>();
        green = t.Find("green").GetComponent<Image>();
        healOverlay = t.Find("heal/heal_HealOverlay").GetComponent<Image>();
        scenaryBar.fillAmount = ScenaryEnergy / scEnergyInit;
        fxBar = t.Find("settings/fx/bar").gameObject;
        musicBar = t.Find("settings/music/bar").gameObject;
        musicBar.SetActive(!GameManager.instance.music);
        fxBar.SetActive(!GameManager.instance.fx);
        t.Find("battery/Text").GetComponent<Text>().text = GameManager.instance.currentLang.powerups.power;
    }

    public void TintEnergy (Color col)
    {
        LeanTween.color(shipEnergy, col, 0.5f).setOnComplete(() => LeanTween.color(shipEnergy, Color.white, 0.5f));
    }
    // Update is called once per frame
    void Update()
    {
        if (shootDown)
        {
            // A shot fires whenever the counter is zero, so a press shoots at once and then again
            // each time shootCount reaches recoil and resets, roughly every recoil seconds.
            if (shootCount == 0)
            {
                GameManager.instance.ShootManager.Shoot();
            }

            shootCount += Time.deltaTime;
            if (shootCount >= recoil)
            {
                shootCount = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            shootDown = true;
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            shootDown = false;
            shootCount = 0;
        }
    }

    public void ShipDamage(float damage)
    {
        ShipEnergy -= damage;
        // Only a negative value loses, so exactly zero does not. The explosion is moved under the
        // ship's parent before the ship object is deactivated, and the lose panel follows one
        // second later.
        if (ShipEnergy < 0)
        {
            ShipEnergy = 0;
            Debug.Log("GAME OVER");
            GameObject exp = shipDamage.explotion;
            exp.transform.parent = shipDamage.transform.parent;
            exp.SetActive(true);
            shipDamage.gameObject.SetActive(false);
            Camera.main.gameObject.AddComponent<CameraShake>();
            Invoke("SetGameOver", 1);
        }

        shipBar.fillAmount = ShipEnergy / shEnergyInit;
    }

    void SetGameOver ()
    {
        pausePanel.SetWinLose("you lose");
    }

    public void IncreaseShipEnergyByPercent(float percent)
    {
        ShipEnergy += shEnergyInit * percent;
        if (ShipEnergy > shEnergyInit)
        {
            ShipEnergy = shEnergyInit;
        }
        shipBar.fillAmount = ShipEnergy / shEnergyInit;
    }

    public void ScenaryDamage (float damage)
    {
        ScenaryEnergy -= damage;
        if (ScenaryEnergy < 0)
        {
            ScenaryEnergy = 0;
            Debug.Log("GAME OVER");
            pausePanel.SetWinLose("you lose");
        }

        scenaryBar.fillAmount = ScenaryEnergy / scEnergyInit;

        Color col = Color.red;
        col.a = 0.6f;

        Camera.main.gameObject.AddComponent<CameraShake>();

        blood.gameObject.SetActive(true);
        // The lambda captures col, so setting its alpha to 0 inside the callback makes the second
        // tween fade the red overlay back out.
        LeanTween.color(blood.GetComponent<RectTransform>(), col, 0.1f).setOnComplete(() => { col.a = 0;  LeanTween.color(blood.GetComponent<RectTransform>(), col, 0.1f); });
    }

    public void IncreaseScenaryEnergy(float val)
    {
        ScenaryEnergy += val;

        scenaryBar.fillAmount = ScenaryEnergy / scEnergyInit;
        Color col = Color.white;
        col.a = 0.6f;


        healSoundAfter.Play();
        green.gameObject.SetActive(true);
        LeanTween.color(green.GetComponent<RectTransform>(), col, 0.5f).setOnComplete(() => { col.a = 0; LeanTween.color(green.GetComponent<RectTransform>(), col, 0.3f); });

        // ScenaryEnergy is not clamped; reaching the starting value shows the win object, and a
        // second later passes it the remaining ship energy ratio.
        if (ScenaryEnergy >= scEnergyInit)
        {

            Debug.Log("WIN");
            winUI.gameObject.SetActive(true);
            Invoke("StartWin", 1);
        }
    }

    void StartWin ()
    {
        winUI.SetWinScreen(ShipEnergy/shEnergyInit);
    }
    public void OnClickHeal ()
    {
        // Heal needs more than 10% ship energy. It costs that 10% at once through ShipDamage and,
        // one second later, adds 5% of the scenery's starting energy. Example: with shEnergyInit
        // 100, ship energy must be above 10 and drops by 10; with scEnergyInit 100, the scenery
        // gains 5.
        if (ShipEnergy > shEnergyInit * 0.1f)
        {

            GameManager.instance.ship.GetComponent<DamageManager>().SendATP();

            Invoke("IncreaseScenaryEnergyinvoke", 1f);

            ShipDamage(shEnergyInit * 0.1f);

            heal.interactable = false;
            StartCoroutine("EnableHealButton");

            GameManager.instance.atp++;

        }
    }

    void IncreaseScenaryEnergyinvoke ()
    {
        IncreaseScenaryEnergy(scEnergyInit * 0.05f);
    }

    /// <summary>
    /// Cooldown: 100 steps of 0.01, one every 0.05 s, refill the overlay in roughly five seconds
    /// before the button works again. WaitForSeconds uses scaled time, so pausing also stalls the
    /// cooldown.
    /// </summary>
    IEnumerator EnableHealButton ()
    {
        healSound.Play();
        healOverlay.fillAmount = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            healOverlay.fillAmount += 0.01f;
            if (healOverlay.fillAmount >= 1)
            {
                break;
            }
        }
        healOverlay.fillAmount = 1;
        heal.interactable = true;
    }

    public void OnShootDown ()
    {
        shootDown = true;
    }

    public void OnShootUp ()
    {
        shootDown = false;
        shootCount = 0;
    }

    public void OnClickPause ()
    {
        pausePanel.SetPause();
        Debug.Log("OnClickPause");
    }

    public void OnClickMusic ()
    {
        GameManager.instance.music = !GameManager.instance.music;

        musicBar.SetActive(!GameManager.instance.music);
        GameManager.instance.SoundsManager.ChangeMusicVolume();
    }

    public void OnClickFX ()
    {
        GameManager.instance.fx = !GameManager.instance.fx;
        fxBar.SetActive(!GameManager.instance.fx);
        GameManager.instance.SoundsManager.ChangeFXVolume();
    }
}
