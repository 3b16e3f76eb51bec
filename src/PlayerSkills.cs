/*
 * Drives an upgrade screen for three stats (speed, stamina, jump) of whichever of five horses
 * Constants.HorseIndex selects, with levels stored under PlayerPrefs keys Item1 to Item5 followed
 * by the stat name. Awake prepares the saved data and calls Evolve. Evolve reads the levels,
 * updates labels, buttons and the coin count, and leaves each stat as a 0 to 1 fraction of its
 * maximum. Update then eases the bars toward those fractions every frame. The three upgrade
 * handlers charge level times 100 coins, raise the level through UserPrefs, save and call Evolve
 * again, so the screen follows each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkills : MonoBehaviour
{
	
	
    /// <summary>
    /// Supplies the totalCoins label that Evolve rewrites; Awake finds it with GetComponent on this
    /// same GameObject, so Evolve throws if that component is absent.
    /// </summary>
    private PlayerBuyController buyController;

    public Image SpeedBar;
    public Image StaminaBar;
    public Image JumpBar;

    public Text SpeedText;
    public Text StaminaText;
    public Text JumpText;

    /// <summary>
    /// Each holds the raw level read in Evolve, and after Evolve's last step that level divided by
    /// its cap, which Update uses as the bar target.
    /// </summary>
    private float Speed;
    private float Stamina;
    private float Jump;

    /// <summary>
    /// Level cap for each stat: a level equal to 10 marks the stat fully upgraded, and the upgrade
    /// methods refuse to raise it further.
    /// </summary>
    private float MaxSpeed = 10;
    private float MaxStamina = 10;
    private float MaxJump = 10;

    public Image SpeedDollarSign;
    public Button SpeedUpgradeButton;
    public Text SpeedFullyUpgraded;
    public Text CurrentSpeed;

    public Image StaminaDollarSign;
    public Button StaminaUpgradeButton;
    public Text StaminaFullyUpgraded;
    public Text CurrentStamina;

    public Image JumpDollarSign;
    public Button JumpUpgradeButton;
    public Text JumpFullyUpgraded;
    public Text CurrentJump;

    /// <summary>
    /// Cost of the pending upgrade, level times 100. The upgrade methods must set it before calling
    /// NotEnoughCoins, which reads this field rather than taking a parameter.
    /// </summary>
    private int price;

    void Awake()
    {
        // The presence of Item1Speed decides the path: with no such key only UserPrefs.Save runs;
        // otherwise UserPrefs.GetItemPrefs runs first and Save after it.
        if (!PlayerPrefs.HasKey("Item1Speed"))
            UserPrefs.Save();
        else
        {
            UserPrefs.GetItemPrefs();
            UserPrefs.Save();
        }

        // Evolve uses this reference, so it is fetched before the call below.
        buyController = GetComponent<PlayerBuyController>();

        Evolve();
    }


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Each horse divides the normalized stat by its own divisor, so a maxed stat fills only
        // part of the bar; for example, horse 1 at speed level 6 gives 0.6 / 1.2 = 0.5. Lerp with
        // t = deltaTime * 2 closes about 3% of the gap per frame at 60 fps, so the bar eases
        // rather than jumps. A HorseIndex outside 0 to 4 leaves the bars untouched.
        if (Constants.HorseIndex == 4)
        {
            SpeedBar.fillAmount = Mathf.Lerp(SpeedBar.fillAmount, (Speed / 2.6f), Time.deltaTime * 2.0f);
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, (Stamina / 2.3f), Time.deltaTime * 2.0f);
            JumpBar.fillAmount = Mathf.Lerp(JumpBar.fillAmount, (Jump / 2.5f), Time.deltaTime * 2.0f);
        }

        if (Constants.HorseIndex == 3)
        {
            SpeedBar.fillAmount = Mathf.Lerp(SpeedBar.fillAmount, (Speed / 2.2f), Time.deltaTime * 2.0f);
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, (Stamina / 2f), Time.deltaTime * 2.0f);
            JumpBar.fillAmount = Mathf.Lerp(JumpBar.fillAmount, (Jump / 2.3f), Time.deltaTime * 2.0f);
        }


        if (Constants.HorseIndex == 2)
        {
            SpeedBar.fillAmount = Mathf.Lerp(SpeedBar.fillAmount, (Speed / 2f), Time.deltaTime * 2.0f);
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, (Stamina / 1.9f), Time.deltaTime * 2.0f);
            JumpBar.fillAmount = Mathf.Lerp(JumpBar.fillAmount, (Jump / 1.7f), Time.deltaTime * 2.0f);
        }

        if (Constants.HorseIndex == 1)
        {
            SpeedBar.fillAmount = Mathf.Lerp(SpeedBar.fillAmount, (Speed / 1.2f), Time.deltaTime * 2.0f);
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, (Stamina / 1.5f), Time.deltaTime * 2.0f);
            JumpBar.fillAmount = Mathf.Lerp(JumpBar.fillAmount, (Jump / 1.4f), Time.deltaTime * 2.0f);
        }

        if (Constants.HorseIndex == 0)
        {
            // Horse 0 uses the fraction unscaled, so level 10 fills the bar completely.
            SpeedBar.fillAmount = Mathf.Lerp(SpeedBar.fillAmount, (Speed), Time.deltaTime * 2.0f);
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, (Stamina), Time.deltaTime * 2.0f);
            JumpBar.fillAmount = Mathf.Lerp(JumpBar.fillAmount, (Jump), Time.deltaTime * 2.0f);
        }

    }

	
	
	/// <summary>
	/// Reads the three levels for the current horse and refreshes each stat's price label and
	/// button state through SetTextButtonAndImage. It then clears the current-value labels, shows
	/// the coin total, and divides each level by its cap, which gives Update fill targets between 0
	/// and 1. With a HorseIndex outside 0 to 4, only the coin label and the division run, applied
	/// to whatever the fields already hold.
	/// </summary>
	public void Evolve()
    {
        if (Constants.HorseIndex == 0)
        {
            // GetInt returns 0 for a missing key, so a stat that was never saved reads as level 0.
            Speed = PlayerPrefs.GetInt("Item1Speed");
            Stamina = PlayerPrefs.GetInt("Item1Stamina");
            Jump = PlayerPrefs.GetInt("Item1Jump");

            SpeedText.text = SetTextButtonAndImage("Item1Speed", SpeedUpgradeButton, SpeedDollarSign, SpeedFullyUpgraded);
            StaminaText.text = SetTextButtonAndImage("Item1Stamina", StaminaUpgradeButton, StaminaDollarSign, StaminaFullyUpgraded);
            JumpText.text = SetTextButtonAndImage("Item1Jump", JumpUpgradeButton, JumpDollarSign, JumpFullyUpgraded);

            CurrentData(30);
        }

        if (Constants.HorseIndex == 1)
        {
            Speed = PlayerPrefs.GetInt("Item2Speed");
            Stamina = PlayerPrefs.GetInt("Item2Stamina");
            Jump = PlayerPrefs.GetInt("Item2Jump");

            SpeedText.text = SetTextButtonAndImage("Item2Speed", SpeedUpgradeButton, SpeedDollarSign, SpeedFullyUpgraded);
            StaminaText.text = SetTextButtonAndImage("Item2Stamina", StaminaUpgradeButton, StaminaDollarSign, StaminaFullyUpgraded);
            JumpText.text = SetTextButtonAndImage("Item2Jump", JumpUpgradeButton, JumpDollarSign, JumpFullyUpgraded);

            CurrentData(25);

        }

        if (Constants.HorseIndex == 2)
        {
            Speed = PlayerPrefs.GetInt("Item3Speed");
            Stamina = PlayerPrefs.GetInt("Item3Stamina");
            Jump = PlayerPrefs.GetInt("Item3Jump");

            CurrentData(20);

            SpeedText.text = SetTextButtonAndImage("Item3Speed", SpeedUpgradeButton, SpeedDollarSign, SpeedFullyUpgraded);
            StaminaText.text = SetTextButtonAndImage("Item3Stamina", StaminaUpgradeButton, StaminaDollarSign, StaminaFullyUpgraded);
            JumpText.text = SetTextButtonAndImage("Item3Jump", JumpUpgradeButton, JumpDollarSign, JumpFullyUpgraded);

        }

        if (Constants.HorseIndex == 3)
        {
            Speed = PlayerPrefs.GetInt("Item4Speed");
            Stamina = PlayerPrefs.GetInt("Item4Stamina");
            Jump = PlayerPrefs.GetInt("Item4Jump");

            CurrentData(15);

            SpeedText.text = SetTextButtonAndImage("Item4Speed", SpeedUpgradeButton, SpeedDollarSign, SpeedFullyUpgraded);
            StaminaText.text = SetTextButtonAndImage("Item4Stamina", StaminaUpgradeButton, StaminaDollarSign, StaminaFullyUpgraded);
            JumpText.text = SetTextButtonAndImage("Item4Jump", JumpUpgradeButton, JumpDollarSign, JumpFullyUpgraded);

        }

        if (Constants.HorseIndex == 4)
        {
            Speed = PlayerPrefs.GetInt("Item5Speed");
            Stamina = PlayerPrefs.GetInt("Item5Stamina");
            Jump = PlayerPrefs.GetInt("Item5Jump");

            CurrentData(10);

            SpeedText.text = SetTextButtonAndImage("Item5Speed", SpeedUpgradeButton, SpeedDollarSign, SpeedFullyUpgraded);
            StaminaText.text = SetTextButtonAndImage("Item5Stamina", StaminaUpgradeButton, StaminaDollarSign, StaminaFullyUpgraded);
            JumpText.text = SetTextButtonAndImage("Item5Jump", JumpUpgradeButton, JumpDollarSign, JumpFullyUpgraded);

        }

        // Concatenating with string.Empty turns the integer coin count into the label text.
        buyController.totalCoins.text = string.Empty + UserPrefs.totalCoins;

        // Converts levels to fractions of the cap; for example, level 4 becomes 0.4 with a cap of
        // 10.
        Speed = Speed / MaxSpeed;
        Stamina = Stamina / MaxStamina;
        Jump = Jump / MaxJump;

    }

    /// <summary>
    /// Returns the text for a stat's price label and sets that stat's button, button image, dollar
    /// sign and status text to match the level stored under the given key. A stat at its cap gets a
    /// disabled, hidden button, a hidden dollar sign, the status text Upgraded and an empty price.
    /// Any other level gets them enabled, an empty status text, and the price level times 100; for
    /// example, level 3 shows 300 and level 0 shows 0. The substring Jump, Speed or Stamina in the
    /// key picks which cap applies.
    /// </summary>
    string SetTextButtonAndImage(string PlayerPrefVarName, Button upgradeButton, Image dollarSign, Text fullyUpgradedText)
    {
        // Multiplying both sides by 100 leaves the test equivalent to level == cap; the integer
        // level is compared against a float cap of 10.
        if (PlayerPrefVarName.Contains("Jump") && PlayerPrefs.GetInt(PlayerPrefVarName) * 100 == MaxJump * 100)
        {
            upgradeButton.interactable = false; upgradeButton.GetComponent<Image>().enabled = false; dollarSign.enabled = false; fullyUpgradedText.text = "Upgraded";

            return string.Empty;
            
        }
        if (PlayerPrefVarName.Contains("Speed") && (PlayerPrefs.GetInt(PlayerPrefVarName) * 100) == MaxSpeed * 100)
        {
            upgradeButton.interactable = false; upgradeButton.GetComponent<Image>().enabled = false; dollarSign.enabled = false; fullyUpgradedText.text = "Upgraded";
            return string.Empty;
            
        }
        if (PlayerPrefVarName.Contains("Stamina") && (PlayerPrefs.GetInt(PlayerPrefVarName) * 100) == MaxStamina * 100)
        {
            upgradeButton.interactable = false; upgradeButton.GetComponent<Image>().enabled = false; dollarSign.enabled = false; fullyUpgradedText.text = "Upgraded";

            return string.Empty;
            
        }


        upgradeButton.interactable = true; upgradeButton.GetComponent<Image>().enabled = true; dollarSign.enabled = true; fullyUpgradedText.text = string.Empty;

        // This number matches the price the upgrade methods charge, since both take the stored
        // level times 100.
        return string.Empty + PlayerPrefs.GetInt(PlayerPrefVarName) * 100;

    }

    /// <summary>
    /// Handles the speed upgrade for the selected horse. Level L costs L * 100 coins, and the
    /// purchase goes through only when the coins cover that price and L is below the cap. For
    /// example, speed level 4 with 1000 coins costs 400 and leaves level 5, 600 coins and a price
    /// label of 500.
    /// </summary>
    public void SpeedUpgrade()
    {
        // The key is built from HorseIndex + 1, so horse 0 maps to Item1. NotEnoughCoins uses this
        // price to show the out-of-coins menu or play the upgrade sound before any purchase check
        // runs.
        price = PlayerPrefs.GetInt("Item" + (Constants.HorseIndex + 1) + "Speed") * 100;
        NotEnoughCoins();
        if (Constants.HorseIndex == 0)
        {
            // Recomputes the same price from the literal key; the cap check reads the UserPrefs
            // field rather than PlayerPrefs.
            price = (PlayerPrefs.GetInt("Item1Speed") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item1Speed < MaxSpeed)
            {
                // Logs a design event such as PlayerEvolve:1Speed, then spawns the upgrade effect.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Speed");

                Effect();

                UserPrefs.Item1Speed++;
                UserPrefs.totalCoins -= price;
                // Evolve rereads the levels from PlayerPrefs rather than from the UserPrefs
                // fields, so it is called after UserPrefs.Save.
                UserPrefs.Save();

                Evolve();
            }
        }

        else if (Constants.HorseIndex == 1)
        {
            // Horses 1 to 4 repeat the horse 0 steps with their own Item key and UserPrefs field.
            price = (PlayerPrefs.GetInt("Item2Speed") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item2Speed < MaxSpeed)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Speed");


                Effect();

                UserPrefs.Item2Speed++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();

            }
        }
        else if (Constants.HorseIndex == 2)
        {
            price = (PlayerPrefs.GetInt("Item3Speed") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item3Speed < MaxSpeed)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Speed");


                Effect();

                UserPrefs.Item3Speed++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }

        else if (Constants.HorseIndex == 3)
        {
            price = (PlayerPrefs.GetInt("Item4Speed") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item4Speed < MaxSpeed)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Speed");


                Effect();

                UserPrefs.Item4Speed++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }
        else if (Constants.HorseIndex == 4)
        {
            price = (PlayerPrefs.GetInt("Item5Speed") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item5Speed < MaxSpeed)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Speed");

                Effect();

                UserPrefs.Item5Speed++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }
    }

    /// <summary>
    /// Same flow as SpeedUpgrade, for stamina: the price is the stamina level times 100 and the
    /// limit is MaxStamina.
    /// </summary>
    public void StaminaUpgrade()
    {
        price = PlayerPrefs.GetInt("Item" + (Constants.HorseIndex + 1) + "Stamina") * 100;
        NotEnoughCoins();
        if (Constants.HorseIndex == 0)
        {
            price = (PlayerPrefs.GetInt("Item1Stamina") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item1Stamina < MaxStamina)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Stamina");

                Effect();

                UserPrefs.Item1Stamina++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }

        else if (Constants.HorseIndex == 1)
        {
            price = (PlayerPrefs.GetInt("Item2Stamina") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item2Stamina < MaxStamina)
            {
                // For horse 1 the design event is logged after Evolve instead of first; the event
                // text, PlayerEvolve:2Stamina, is the same either way because Evolve does not
                // change HorseIndex.
                Effect();

                UserPrefs.Item2Stamina++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();

                Evolve();

                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Stamina");


            }
        }
        else if (Constants.HorseIndex == 2)
        {
            price = (PlayerPrefs.GetInt("Item3Stamina") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item3Stamina < MaxStamina)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Stamina");


                Effect();

                UserPrefs.Item3Stamina++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }

        else if (Constants.HorseIndex == 3)
        {
            price = (PlayerPrefs.GetInt("Item4Stamina") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item4Stamina < MaxStamina)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Stamina");

                Effect();

                UserPrefs.Item4Stamina++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();

            }
        }
        else if (Constants.HorseIndex == 4)
        {
            price = (PlayerPrefs.GetInt("Item5Stamina") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item5Stamina < MaxStamina)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Stamina");

                Effect();

                UserPrefs.Item5Stamina++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }
    }

    /// <summary>
    /// Same flow as SpeedUpgrade, for jump: it charges the jump level times 100 up to MaxJump.
    /// </summary>
    public void JumpUpgrade()
    {
        price = PlayerPrefs.GetInt("Item" + (Constants.HorseIndex + 1) + "Jump") * 100;
        NotEnoughCoins();
        if (Constants.HorseIndex == 0)
        {
            price = (PlayerPrefs.GetInt("Item1Jump") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item1Jump < MaxJump)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Jump");


                Effect();

                UserPrefs.Item1Jump++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }

        else if (Constants.HorseIndex == 1)
        {
            price = (PlayerPrefs.GetInt("Item2Jump") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item2Jump < MaxJump)
            {
                // For horse 1 the effect spawns before the event is logged, while the other horses
                // log first.
                Effect();

                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Jump");

                UserPrefs.Item2Jump++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();

                Evolve();

            }
        }
        else if (Constants.HorseIndex == 2)
        {
            price = (PlayerPrefs.GetInt("Item3Jump") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item3Jump < MaxJump)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Jump");


                Effect();

                UserPrefs.Item3Jump++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }

        else if (Constants.HorseIndex == 3)
        {
            price = (PlayerPrefs.GetInt("Item4Jump") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item4Jump < MaxJump)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Jump");

                Effect();

                UserPrefs.Item4Jump++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }
        else if (Constants.HorseIndex == 4)
        {
            price = (PlayerPrefs.GetInt("Item5Jump") * 100);
            if ((price <= UserPrefs.totalCoins) && UserPrefs.Item5Jump < MaxJump)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerEvolve:" + (Constants.HorseIndex + 1) + "Jump");

                Effect();

                UserPrefs.Item5Jump++;
                UserPrefs.totalCoins -= price;
                UserPrefs.Save();
                Evolve();
            }
        }
    }

    /// <summary>
    /// Spawns the out-of-coins menu when price exceeds the coins held, otherwise plays the upgrade
    /// sound. The prefab must exist at Resources/uGUIMenus/LevelOutOfCoins.
    /// </summary>
    void NotEnoughCoins()
    {
        // A price equal to the coin total counts as affordable, so the sound plays and the
        // purchase check that follows also passes.
        if (price > UserPrefs.totalCoins)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
        }
        
    }

    /// <summary>
    /// Empties the three current-value labels each time Evolve runs.
    /// </summary>
    void CurrentData(int factor)
    {
        CurrentSpeed.text = string.Empty;
        CurrentStamina.text = string.Empty;
        CurrentJump.text = string.Empty;
    }

    /// <summary>
    /// Spawns the upgrade effect through the ReferenceScript on the object tagged Referrer.
    /// FindWithTag returns null when no active object has that tag, and the chained call then
    /// throws.
    /// </summary>
    void Effect()
    {
        GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>().InstantiateEffect();
    }

}
