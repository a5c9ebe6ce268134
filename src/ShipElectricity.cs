using UnityEngine;

public class ShipElectricity : MonoBehaviour {
    public float damage;

    DamageManager dm;
    GameObject electricity;

    public AudioSource electricSound;

	// Use this for initialization
	void Start () {
        dm = GetComponent<DamageManager>();
        electricity = transform.Find("electricity").gameObject;
	}

    /// <summary>
    /// Touching an electric object deals damage, flashes the ship red and shows the electricity
    /// effect for two seconds.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("electric")))
        {
            GameManager.instance.gameUI.ShipDamage(damage);
            dm.RedMe();
            electricity.SetActive(true);

            electricSound.Play();

            // A later hit replaces the pending EndElectricity, so the effect lasts two seconds from it.
            CancelInvoke("EndElectricity");
            Invoke("EndElectricity", 2);
        }
    }

    void EndElectricity()
    {
        electricity.SetActive(false);
    }

}
