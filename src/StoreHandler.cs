/*
 * Runs the coin store. A button passes a postfix, which is appended to a fixed product prefix and
 * sent to PELDERIXInAppPurchases.PurchaseItem with this object as the receiver. On success, the
 * matching product's button is hidden, 500, 1000 or 2000 coins are added to the PlayerPrefs
 * balance, and the event is logged through ConsoliAds. Leaving the store makes
 * RobotSelectionhandler re-read the balance.
 */
using UnityEngine;

public class StoreHandler : MonoBehaviour, IGSSInAppPurchases
{
    public RobotSelectionHandler RobotSelectionhandler;
    public GameObject coins500Button;
    public GameObject coins1000Button;
    public GameObject coins2000Button;

    private string get500coins = "com.ixvorio.flying.robot.firefighter.trucktransform.get500coins";
    private string get1000coins = "com.ixvorio.flying.robot.firefighter.trucktransform.get1000coins";
    private string get2000coins = "com.ixvorio.flying.robot.firefighter.trucktransform.get2000coins";
    private string prefix = "com.ixvorio.flying.robot.firefighter.trucktransform.";

    public void InAppClicked(string postfix)
    {
        SoundManager.instance.PlayButtonClickSound();
        // Example: the postfix "get500coins" builds exactly the get500coins id that
        // PurchaseSuccessful matches. Any other postfix is still sent but awards nothing there.
        string id = prefix+postfix;
        Debug.Log("Going to Purchase " + id);
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(get500coins))
        {
            coins500Button.SetActive(false);
            Get500Coins();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => 500 coins Purchased");
            Debug.Log("500 coins Purchased");
        }
        else if (id.Equals(get1000coins))
        {
            coins1000Button.SetActive(false);
            Get1000Coins();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => 1000 coins Purchased");
            Debug.Log("1000 coins Purchased");
        }
        else if (id.Equals(get2000coins))
        {
            coins2000Button.SetActive(false);
            Get2000Coins();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => 2000 coins Purchased");
            Debug.Log("2000 coins Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {
       
    }

    public void BackButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        this.gameObject.SetActive(false);
        // Purchases write PlayerPrefs directly, so the selection screen's coin label is stale
        // until this refresh.
        RobotSelectionhandler.SetTotalCoins();
    }
    public void Get500Coins()
    {
        // Reads, adds to and writes back the stored balance, so 120 becomes 620.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 500);
    }

    public void Get1000Coins()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 1000);
    }

    public void Get2000Coins()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 2000);
    }
}
