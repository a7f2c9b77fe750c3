/*
 * Drives the robot selection screen, which shows one robot at a time with its stat bars, its cost
 * and either a select or a buy button. currentRobot indexes the parallel sprite, stat and cost
 * arrays. Ownership lives in the PlayerPrefs flags robot1 to robot3, and robot 0 is always owned.
 * Robots are bought with stored coins or all at once through an in-app purchase, and coins come
 * from a rewarded video or the coin store. On the first visit, a tutorial locks the other buttons
 * and walks the player through buy, yes and ok by moving a pulsing animation between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelectionHandler : MonoBehaviour, IGSSInAppPurchases
{

    /// <summary>
    /// Ranges from 0 to 3. ManageArrowButtons hides each arrow at its end of that range, and that
    /// is what keeps ArrowClicked inside it.
    /// </summary>
    private int currentRobot;

    public Image stamina;
    public Image health;
    public Image energy;
    public Image power;
    public Text cost;

    public float[] staminaDetails;
    public float[] healthDetails;
    public float[] energyDetails;
    public float[] powerDetails;
    /// <summary>
    /// These arrays run parallel to robotSprites and are indexed by currentRobot. Stat values go
    /// straight into Image.fillAmount, so they belong in the 0 to 1 range.
    /// </summary>
    public int[] costDetails;

    public Text totalCoinsText;
    private int totalCoins;
    public GameObject selectButton;
    public GameObject buyButton;

    public GameObject unloackAllButton;

    public GameObject rightArrow;
    public GameObject leftArrow;

    public GameObject backButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;

    public GameObject watchVideoButton;

    public GameObject[] robotSprites;

    public GameObject confirmationDialogue;
    public GameObject purchaseSuccessfulDialogue;
    public GameObject notEnoughCoinsDialogue;

    public GameObject purchaseCoinsDialogue;

    public GameObject levelSelection;
    public GameObject levelSelectionCam;

    private bool isShowingTutorial = false;
    public GameObject selectedImage;
    /// <summary>
    /// The same string is sent to PurchaseItem and matched in PurchaseSuccessful.
    /// </summary>
    private string unlockAllLRobots = "com.ixvorio.flying.robot.firefighter.trucktransform.unlock_all_robots";

    public delegate void BackPressed();
    public static event BackPressed OnBackPressed;

    /// <summary>
    /// Each time the screen opens, it resets to robot 0 and redraws everything. The first-visit
    /// flag is written before the tutorial starts, so the tutorial runs only on that one visit.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.Instance.robotSelectionHandler = this;
        currentRobot = 0;
        HideAllRobots();
        SetTotalCoins();
        ShowDetailsofGun(currentRobot);
        SwitchButtons(currentRobot);
        HideUnlockAllButton();
        ManageArrowButtons();
        if (PlayerPrefs.GetInt(MyPlayerPrefs.RobotSelectionFirstTime, 0) == 0)
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.RobotSelectionFirstTime, 1);
            isShowingTutorial = true;
            // The tutorial overrides SwitchButtons, so buy is shown and selection hidden even for
            // robot 0, which is already owned.
            SetButtonInteractAbles(false);
            selectedImage.SetActive(false);
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            buyButton.SetActive(true);
            buyButton.GetComponent<Animation>().Play();
        }
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Leaves the buy, yes and ok buttons out, so the tutorial's steps stay clickable while the
    /// rest are locked.
    /// </summary>
    void SetButtonInteractAbles(bool val)
    {
        selectButton.GetComponent<Button>().interactable = val;
        backButton.GetComponent<Button>().interactable = val;
        unloackAllButton.GetComponent<Button>().interactable = val;
        rightArrow.GetComponent<Button>().interactable = val;
        leftArrow.GetComponent<Button>().interactable = val;
        noButton.GetComponent<Button>().interactable = val;
        watchVideoButton.GetComponent<Button>().interactable = val;


    }
    /// <summary>
    /// Only turns the given sprite on. Callers run HideAllRobots first so that just one robot
    /// shows.
    /// </summary>
    void ShowDetailsofGun(int index)
    {
        robotSprites[index].SetActive(true);
        stamina.fillAmount = staminaDetails[index];
        health.fillAmount = healthDetails[index];
        energy.fillAmount = energyDetails[index];
        power.fillAmount = powerDetails[index];
        cost.text = costDetails[index].ToString();
    }

    public void SetTotalCoins()
    {
        totalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        totalCoinsText.text = totalCoins.ToString();

    }
    void SwitchButtons(int index)
    {
        // Robot 0 needs no flag. Robots 1 to 3 count as owned when their PlayerPrefs flag is 1.
        if (index == 0
            || (index == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1)
            || (index == 2 && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1)
            || (index == 3 && (PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1)))
        {
            selectButton.SetActive(true);
            selectedImage.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            buyButton.SetActive(true);
        }
    }

    public void SelectClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetSelectionScreenMusic(false);
        // GameConstants carries the chosen robot and the play flag across the load of the GamePlay
        // scene.
        GameConstants.currentRobot = currentRobot;
        GameConstants.PlayLevel = true;
        Application.LoadLevel("GamePlay");
    }

    public void BackClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.isWatchVideoLevel = false;
        GameConstants.PlayLevel = false;
        levelSelection.SetActive(true);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only ever hides the button. If any flag is still 0, the button keeps whatever state it
    /// already has.
    /// </summary>
    void HideUnlockAllButton()
    {

        if (PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1
            && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1
            && PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1
            )
        {
            unloackAllButton.SetActive(false);
        }


    }

    public void  unlockAllButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        string id = unlockAllLRobots;
        Debug.Log("Going to Purchase " + id);
        // Passes this object as the IGSSInAppPurchases receiver, whose PurchaseSuccessful and
        // PurchaseFailed appear below.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

   public void PurchaseSuccessful(string id)
    {


        // Other ids are ignored. After all three flags are set, the buttons for the current robot
        // are redrawn at once.
        if (id.Equals(unlockAllLRobots))
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.robot1, 1);
            PlayerPrefs.SetInt(MyPlayerPrefs.robot2, 1);
            PlayerPrefs.SetInt(MyPlayerPrefs.robot3, 1);
            HideUnlockAllButton();
            SwitchButtons(currentRobot);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Robots Purchased");
            Debug.Log("Unlock All Robots Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {
    }

    /// <summary>
    /// Only sets GameConstants.addCoins and starts the rewarded video; this method adds no coins
    /// itself.
    /// </summary>
    public void watchVideoToGetCoins()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.addCoins = true;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    public void AddCoinsForWatchVideo()
    {
        Debug.Log("Adding Coins");
        // Adds 100 to the stored balance and refreshes the label, so 250 becomes 350.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 100);
        SetTotalCoins();
    }

    void ManageArrowButtons()
    {
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);

        if (currentRobot == 0 || currentRobot == 1 || currentRobot == 2)
        {
            rightArrow.SetActive(true);

        }
        if (currentRobot == 1 || currentRobot == 2 || currentRobot == 3)
        {
            leftArrow.SetActive(true);
        }
        

    }

    /// <summary>
    /// Steps one robot left or right, hides all sprites, and redraws the details, buttons and
    /// arrows for the new index.
    /// </summary>
    public void ArrowClicked(bool isLeft)
    {
        SoundManager.instance.PlayButtonClickSound();
        if (isLeft)
        {
            currentRobot = currentRobot - 1;

        }
        else
        {
            currentRobot = currentRobot + 1;
        }
        HideAllRobots();
        ShowDetailsofGun(currentRobot);
        SwitchButtons(currentRobot);
        ManageArrowButtons();
    }

    void HideAllRobots()
    {
        for (int count = 0; count < robotSprites.Length; count++)
        {
            robotSprites[count].SetActive(false);
        }
    }
    /// <summary>
    /// In the tutorial, the pulse moves from buy to yes. Buy is reset to 0.8 scale so it doesn't
    /// keep the scale the stopped animation left.
    /// </summary>
    public void BuyClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(true);
        if (isShowingTutorial == true)
        {
            buyButton.GetComponent<Animation>().Stop();
            buyButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            yesButton.GetComponent<Animation>().Play();
        }
    }

    public void YesClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(false);
        // A tutorial purchase spends no coins and writes no flag. Only the success dialogue shows,
        // and the pulse moves to ok.
        if (isShowingTutorial == true)
        {
          
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            purchaseSuccessfulDialogue.SetActive(true);
            yesButton.GetComponent<Animation>().Stop();
            yesButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            okButton.GetComponent<Animation>().Play();
        }
      
        else if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) >= costDetails[currentRobot])
        {
            if (currentRobot == 1)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot1, 1);
            }
            else if (currentRobot == 2)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot2, 1);
            }
            else if (currentRobot == 3)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot3, 1);
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) - costDetails[currentRobot]);
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            purchaseSuccessfulDialogue.SetActive(true);

        }
        else
        {
            notEnoughCoinsDialogue.SetActive(true);
        }
    }

    public void NoClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(false);
    }

    /// <summary>
    /// The argument tells which dialogue the ok button belongs to.
    /// </summary>
    public void OkButtonClicked(bool isNotEnoughCoinsDialogue)
    {
        SoundManager.instance.PlayButtonClickSound();

        if (isNotEnoughCoinsDialogue)
        {
            notEnoughCoinsDialogue.SetActive(false);

        }
        else
        {
            purchaseSuccessfulDialogue.SetActive(false);
        }

        // Ends the tutorial: the buttons unlock and the screen is redrawn fully, as in OnEnable.
        if (isShowingTutorial == true)
        {
            SetButtonInteractAbles(true);
            isShowingTutorial = false;
           
            okButton.GetComponent<Animation>().Stop();
            okButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            HideAllRobots();
            SetTotalCoins();
            ShowDetailsofGun(currentRobot);
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            ManageArrowButtons();
        }
    }

    public void PurchaseCoinsDialogue()
    {
        SoundManager.instance.PlayButtonClickSound();
        purchaseCoinsDialogue.SetActive(true);
    }




}
