using UnityEngine;

/// <summary>
/// On the magnet particle's object, active only while a magnet runs. Its wide trigger takes each
/// coin that enters it, as PlayerTriggerScript takes a touched one.
/// </summary>
public class MagnetTriggerScript : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BronzeCoin")
        {
            other.transform.parent = null;
            CoinBarController.Instance.AddCoinBronze(other.transform.position);
            UIController.Instance.AddCoinBronze();
            other.gameObject.SetActive(false);
            AudioControllerScript.Instance.PlayCoinSound();
        }
        else if (other.tag == "SilverCoin")
        {
            other.transform.parent = null;
            CoinBarController.Instance.AddCoinSilver(other.transform.position);
            UIController.Instance.AddCoinSilver();
            other.gameObject.SetActive(false);
            AudioControllerScript.Instance.PlayCoinSound();
        }
        else if (other.tag == "GoldCoin")
        {
            other.transform.parent = null;
            CoinBarController.Instance.AddCoinGold(other.transform.position);
            UIController.Instance.AddCoinGold();
            other.gameObject.SetActive(false);
            AudioControllerScript.Instance.PlayCoinSound();
        }
    }
}
