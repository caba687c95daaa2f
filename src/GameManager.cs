/*
 * Runs the day/night loop. StartNight resets buildings, player health and bombs, loads the saved
 * day into the enemy manager and starts waves. Update watches for the end of the night and calls
 * StartDay, which returns to the menu canvases, scores the night in RewardScreen, saves the new
 * day and flags shop thresholds. The SIS database is the shared store: "day", "stars", "bombs" and
 * coins are read and written through it, and the "day" saved at dawn is what the next StartNight
 * loads. Chartboost and Unity Ads are cached, shown, and reflected as free-coin badges.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;
using PathologicalGames;
using SimpleJSON;
using SIS;

public class GameManager : MonoBehaviour
{

    public EnemyManager enemyManager;
    /// <summary>
    /// Set by StartNight and cleared by StartDay; Update only looks for the end of a night while it
    /// is true.
    /// </summary>
    public bool night;
    public PlayerInventory playerInventory;
    public GameObject hudCanvas;
    public GameObject dayCanvas;
    public GameObject controllerCanvas;

    //HUD DATA
    public BaseHealth farmHealth;
    public Text farmHealthText;
    public BaseHealth millHealth;
    public Text millHealthText;
    public BaseHealth towerHealth;
    public Text towerHealthText;
    public Text dayCounterText;
    public Text starCounterText;
    public Text bombCounterText;
    public ChartboostFunctions cbf;
    public GameObject itemsCanvas;
    public GameObject skinsCanvas;
    public GameObject extraCanvas;
    public GameObject gunsCanvas;
    public GameObject videoBadge;
    public GameObject interBadge;
    public GameObject unityVidBadge;
    public UpdateFunds updateFunds;

    //REWARD SCREEN DATA
    public GameObject rewardCanvas;
    public GameObject leftStar;
    public GameObject middleStar;
    public GameObject rightStar;
    public GameObject ribbon;
    public Text starLeftText;
    public Text starMiddleText;
    public Text starRightText;
    public GameObject coinsLeft;
    public GameObject coinsRight;
    public GameObject coinsMiddle;

    public MusicManager musicManager;

    /// <summary>
    /// AnnounceNewEquip switches every one of these on; nothing in this class switches them off
    /// again.
    /// </summary>
    public GameObject[] newIcons;

    public PlayerHealth playerHealth;
    public Skin skin;
    PlayerShooting playerShooting;

    void Awake()
    {
        // Expects the Chartboost helper component on this same GameObject.
        cbf = GetComponent<ChartboostFunctions>();

        // Looks up the object named "Player". If none exists, Find returns null and GetComponent
        // throws, so the scene must contain it.
        playerHealth = GameObject.Find("Player").GetComponent<PlayerHealth>();
        playerShooting = GameObject.Find("Player").GetComponent<PlayerShooting>();

        //CACHE CHARTBOOST ADS
        FetchCBAds();
        //UNITY ADS
        if (Advertisement.isSupported)
        {
            // Unity Ads is set up only on platforms that report support; the second Initialize
            // argument is the test-mode flag, here off.
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    // Use this for initialization
    void Start()
    {
        //Init and update hud texts
        UpdateDayUI();
        //Load old active items of last session
        ReloadOldSelections();
    }

    /// <summary>
    /// Reapplies the items the player last selected, read from the SIS database, to the skin
    /// component. Groups are matched by name: "Guns" go to SetWeapon, "Skins" to SetSkin, and
    /// "Special" to SetCape or SetHat by item id. Any other group, or an item id with no case, is
    /// only logged.
    /// </summary>
    public void ReloadOldSelections()
    {
        //get all selected items
        Dictionary<string, List<string>> activeItems = DBManager.GetAllSelected();

        //iterate over all item groups
        foreach (string key in activeItems.Keys)
        {
            Debug.Log("Going through items of group: " + key);
            switch (key)
            {
                //GUNS UNLOCKABLES GROUP
                case "Guns":

                    for (int i = 0; i < activeItems[key].Count; i++)
                    {
                        Debug.Log("Do something with selected item: " + activeItems[key][i]);
                        // Each weapon id is passed unchanged to SetWeapon.
                        switch (activeItems[key][i])
                        {
                            case "buechse":
                                skin.SetWeapon("buechse");
                                break;
                            case "shotgun":
                                skin.SetWeapon("shotgun");
                                break;
                            case "ak":
                                skin.SetWeapon("ak");
                                break;
                            case "minigun":
                                skin.SetWeapon("minigun");
                                break;
                            case "grenadeLauncher":
                                skin.SetWeapon("grenadeLauncher");
                                break;
                        }
                    }
                    break;

                //SKINS UNLOCKABLES GROUP
                case "Skins":

                    for (int i = 0; i < activeItems[key].Count; i++)
                    {
                        Debug.Log("Do something with selected item: " + activeItems[key][i]);
                        // Most skins pass "male" as the second SetSkin argument; pink, archerGirl,
                        // teacher, elf, pumki and wizard each take the value listed here.
                        switch (activeItems[key][i])
                        {
                            //LOAD ALL SKINS
                            case "farmer":
                                skin.SetSkin("farmer", "male");
                                break;
                            case "rambo":
                                skin.SetSkin("rambo", "male");
                                break;
                            case "pink":
                                skin.SetSkin("pink", "femaleDoublePigTail");
                                break;
                            case "archerGirl":
                                skin.SetSkin("archerGirl", "femalePigTail");
                                break;
                            case "astronaut":
                                skin.SetSkin("astronaut", "male");
                                break;
                            case "cop":
                                skin.SetSkin("cop", "male");
                                break;
                            case "convict":
                                skin.SetSkin("convict", "male");
                                break;
                            case "elf":
                                skin.SetSkin("elf", "santa");
                                break;
                            case "fireFighter":
                                skin.SetSkin("fireFighter", "male");
                                break;
                            case "knight":
                                skin.SetSkin("knight", "male");
                                break;
                            case "ninja":
                                skin.SetSkin("ninja", "male");
                                break;
                            case "pirate":
                                skin.SetSkin("pirate", "male");
                                break;
                            case "roboter":
                                skin.SetSkin("roboter", "male");
                                break;
                            case "teacher":
                                skin.SetSkin("teacher", "femalePigTail");
                                break;
                            case "mumy":
                                skin.SetSkin("mumy", "male");
                                break;
                            case "pumki":
                                skin.SetSkin("pumki", "pumkin");
                                break;
                            case "skelly":
                                skin.SetSkin("skelly", "male");
                                break;
                            case "swampy":
                                skin.SetSkin("swampy", "male");
                                break;
                            case "yeti":
                                skin.SetSkin("yeti", "male");
                                break;
                            case "wizard":
                                skin.SetSkin("wizard", "wizard");
                                break;
                        }
                    }
                    break;

                //CAPES AND HATS UNLOCKABLES GROUP
                case "Special":

                    for (int i = 0; i < activeItems[key].Count; i++)
                    {
                        // Capes and hats share one group, so the item id alone decides which
                        // setter runs; "cape_none" goes to SetCape like any other cape.
                        switch (activeItems[key][i])
                        {
                            //EQUIP CAPES
                            case "superHeroCape":
                                skin.SetCape("superHeroCape");
                                break;
                            case "vampireCape":
                                skin.SetCape("vampireCape");
                                break;
                            case "cape_none":
                                skin.SetCape("cape_none");
                                break;

                            // EQUIP HATS
                            case "farmerHat":
                                skin.SetHat("farmerHat");
                                break;
                            case "bunnyHat":
                                skin.SetHat("bunnyHat");
                                break;
                            case "pirateHat":
                                skin.SetHat("pirateHat");
                                break;
                            case "bandana":
                                skin.SetHat("bandana");
                                break;
                            case "sunglasses":
                                skin.SetHat("sunglasses");
                                break;
                            case "crown":
                                skin.SetHat("crown");
                                break;
                            case "dragonMaskGreen":
                                skin.SetHat("dragonMaskGreen");
                                break;
                            case "dragonMaskRed":
                                skin.SetHat("dragonMaskRed");
                                break;
                        }
                        Debug.Log("Do something with selected item: " + activeItems[key][i]);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Requests a cache only for slots that are currently empty, and is called from Awake,
    /// StartNight and StartDay so each phase change refills what was used. The slots are the
    /// HomeScreen more-apps page, the MainMenu and IAPStore interstitials, and the GameOver and
    /// IAPStore rewarded videos. RewardScreen shows the MainMenu interstitial, while the free-coin
    /// methods use the IAPStore ones.
    /// </summary>
    public void FetchCBAds()
    {
        if (!Chartboost.hasMoreApps(CBLocation.HomeScreen))
        {
            Chartboost.cacheMoreApps(CBLocation.HomeScreen);
        }
        if (!Chartboost.hasInterstitial(CBLocation.MainMenu))
        {
            Chartboost.cacheInterstitial(CBLocation.MainMenu);
        }
        if (!Chartboost.hasInterstitial(CBLocation.IAPStore))
        {
            Chartboost.cacheInterstitial(CBLocation.IAPStore);
        }
        if (!Chartboost.hasRewardedVideo(CBLocation.GameOver))
        {
            Chartboost.cacheRewardedVideo(CBLocation.GameOver);
        }
        if (!Chartboost.hasRewardedVideo(CBLocation.IAPStore))
        {
            Chartboost.cacheRewardedVideo(CBLocation.IAPStore);
        }
    }
    /// <summary>
    /// ResetBuilding reactivates the three buildings before Repair restores their health.
    /// currentDay is reloaded from the saved "day", and RewardScreen advances the day only when the
    /// player survived, so a night lost to death replays the same day.
    /// </summary>
    public void StartNight()
    {
        ResetBuilding ();
        playerHealth.isDead = false;
        // Bombs are set to a fixed 5 at the start of each night and are not carried over.
        playerInventory.amtBombs = 5;
        FetchCBAds();
        enemyManager.currentDay = SIS.DBManager.GetPlayerData("day").AsInt;
        night = true;
        hudCanvas.SetActive(true);
        controllerCanvas.SetActive(true);
        dayCanvas.SetActive(false);
        enemyManager.StartWaves();

        //buildings and players reset health
        farmHealth.Repair();
        towerHealth.Repair();
        millHealth.Repair();
        // Refills health to startingHealth and redraws the hearts from that value.
        playerHealth.currentHealth = playerHealth.startingHealth;
        playerHealth.SetHearts(playerHealth.currentHealth);

        musicManager.SetMusic("game");
        Debug.Log("start night - gamemanager");
    }

    void AnnounceNewEquip()
    {
        for (int i = 0; i < newIcons.Length; i++)
        {
            newIcons[i].SetActive(true);
        }
    }

    /// <summary>
    /// Shows the "new" icons once per threshold band. PlayerPrefs flags persist the result across
    /// sessions, and GetInt returns 0 for a missing key, so an unset flag counts as not yet shown.
    /// Day bands run 5–9 through 25–29, and star bands run 5–9 through 30–34. Each else-if chain
    /// fires at most one band per call, and a band is caught only if a call happens while the value
    /// lies inside it. For example, day 7 sets "show5", but jumping from day 4 straight to 10 never
    /// sets it. Days of 30 or more trigger nothing.
    /// </summary>
    public void CheckForShopUpgrades(int _day, int _stars)
    {

        if (_day >= 5 && _day <= 9 && PlayerPrefs.GetInt("show5") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("show5", 1);
        }
        else if (_day >= 10 && _day <= 14 && PlayerPrefs.GetInt("show10") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("show10", 1);
        }
        else if (_day >= 15 && _day <= 19 && PlayerPrefs.GetInt("show15") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("show15", 1);
        }
        else if (_day >= 20 && _day <= 24 && PlayerPrefs.GetInt("show20") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("show20", 1);
        }
        else if (_day >= 25 && _day <= 29 && PlayerPrefs.GetInt("show25") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("show25", 1);
        }

        // The star chain is separate from the day chain, so one call can announce twice, once for
        // each chain.
        if (_stars >= 5 && _stars <= 9 && PlayerPrefs.GetInt("showStars5") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars5", 1);
        }
        else if (_stars >= 10 && _stars <= 14 && PlayerPrefs.GetInt("showStars10") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars10", 1);
        }
        else if (_stars >= 15 && _stars <= 19 && PlayerPrefs.GetInt("showStars15") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars15", 1);
        }
        else if (_stars >= 20 && _stars <= 24 && PlayerPrefs.GetInt("showStars20") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars20", 1);
        }
        else if (_stars >= 25 && _stars <= 29 && PlayerPrefs.GetInt("showStars25") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars25", 1);
        }
        else if (_stars >= 30 && _stars <= 34 && PlayerPrefs.GetInt("showStars30") == 0)
        {
            AnnounceNewEquip();
            PlayerPrefs.SetInt("showStars30", 1);
        }
    }

    /// <summary>
    /// Clears each building's broken flag and re-enables its GameObject; StartNight calls this
    /// before Repair.
    /// </summary>
    public void ResetBuilding()
    {
        farmHealth.isBroken = false;
        farmHealth.gameObject.SetActive (true);
        millHealth.isBroken = false;
        millHealth.gameObject.SetActive (true);
        towerHealth.isBroken = false;
        towerHealth.gameObject.SetActive (true);
    }

    /// <summary>
    /// Scores the finished night. Each building above zero health lights its star, shows its
    /// health, adds one earned star and adds coins: farm day*2+5, tower and mill day*3+10 each. On
    /// day 3 with all three standing, that gives 11+19+19 = 49 coins and 3 stars, with labels "+
    /// 15", "+ 30" and "+ 30". A dead player earns nothing and the day does not advance. The totals
    /// are written to the database even when zero, and then a cached MainMenu interstitial is
    /// shown.
    /// </summary>
    public void RewardScreen(bool _isDead)
    {
        Debug.Log("drawing reward screen");

        //prepare calculations
        int coinsEarned = 0;
        int starEarned = 0;

        //show reward canvas
        rewardCanvas.SetActive(true);

        //hide menu canvas
        itemsCanvas.SetActive(false);
        skinsCanvas.SetActive(false);
        extraCanvas.SetActive(false);
        gunsCanvas.SetActive(false);


        //set all stars to be inactive before doing checks
        leftStar.SetActive(false);
        middleStar.SetActive(false);
        rightStar.SetActive(false);
        ribbon.SetActive(false);

        // All three texts start in the same colour the "broken" branch uses; surviving buildings
        // switch theirs below.
        towerHealthText.color = new Color(255, 0, 0);
        farmHealthText.color = new Color(255, 0, 0);
        millHealthText.color = new Color(255, 0, 0);

        //DEATH SCREEN (no stars)
        if (_isDead)
        {
            starMiddleText.text = string.Empty;
            starLeftText.text = string.Empty;
            starRightText.text = string.Empty;

            //set all stars to be inactive
            leftStar.SetActive(false);
            middleStar.SetActive(false);
            rightStar.SetActive(false);
            ribbon.SetActive(false);

            towerHealthText.text = "dead";
            farmHealthText.text = "dead";
            millHealthText.text = "dead";

            Debug.Log("0 results,...player dead");
        }

        //NOT DEAD
        if (!_isDead)
        {
            //check remaining farm hp
            if (farmHealth.currentHealth > 0)
            {
                farmHealthText.color = new Color(0, 255, 0);
                farmHealthText.text = farmHealth.currentHealth + " " + "%";
                middleStar.SetActive(true);
                // The label number (day*5 here, day*10 for tower and mill) is display text only;
                // each surviving building adds exactly one to starEarned.
                starMiddleText.text = "+ " + (enemyManager.currentDay * 5).ToString();
                // Uses currentDay before the increment at the end of this branch, so the night
                // just played sets the payout.
                coinsEarned += (enemyManager.currentDay * 2) + 5;

                starEarned = starEarned + 1;
            }
            else
            {
                farmHealthText.color = new Color(255, 0, 0);
                farmHealthText.text = "broken";
                starMiddleText.text = string.Empty;
            }

            //check remaining tower hp
            if (towerHealth.currentHealth > 0)
            {
                towerHealthText.color = new Color(0, 255, 0);
                towerHealthText.text = towerHealth.currentHealth + " " + "%";
                leftStar.SetActive(true);
                starLeftText.text = "+ " + (enemyManager.currentDay * 10).ToString();
                coinsEarned += (enemyManager.currentDay * 3) + 10;

                starEarned = starEarned + 1;
            }
            else
            {
                towerHealthText.color = new Color(255, 0, 0);
                towerHealthText.text = "broken";
                starLeftText.text = string.Empty;
            }

            //check remaining mill hp
            if (millHealth.currentHealth > 0)
            {
                millHealthText.color = new Color(0, 255, 0);
                millHealthText.text = millHealth.currentHealth + " " + "%";
                rightStar.SetActive(true);
                starRightText.text = "+ " + (enemyManager.currentDay * 10).ToString();
                coinsEarned += (enemyManager.currentDay * 3) + 10;

                starEarned = starEarned + 1;
            }
            else
            {
                millHealthText.color = new Color(255, 0, 0);
                millHealthText.text = "broken";
                starRightText.text = string.Empty;
            }

            //all buildings intact: show ribbon
            if (farmHealth.currentHealth > 0 && towerHealth.currentHealth > 0 && millHealth.currentHealth > 0)
            {
                ribbon.SetActive(true);
            }

            //increase day
            enemyManager.currentDay++;
        }

        rewardCanvas.SetActive(true);

        Debug.Log(coinsEarned);
        //give rewards
        SIS.DBManager.IncreaseFunds("coins", coinsEarned);
        SIS.DBManager.IncrementPlayerData("stars", starEarned);
        updateFunds.UpdateValue(coinsEarned.ToString());

        //show interstitial if one is cached
        if (Chartboost.hasInterstitial(CBLocation.MainMenu))
        {
            Chartboost.showInterstitial(CBLocation.MainMenu);
        }
    }

    /// <summary>
    /// RewardScreen must run before the "day" save, because it advances currentDay. UpdateDayUI
    /// comes after the save because it reads the counters back from the database.
    /// CheckForShopUpgrades then receives the freshly saved day and the stars just added.
    /// </summary>
    public void StartDay()
    {
        FetchCBAds();
        night = false;
        hudCanvas.SetActive(false);
        controllerCanvas.SetActive(false);
        dayCanvas.SetActive(true);

        musicManager.SetMusic("menu");
        //call this AFTER musicManager (or flag music is turned off...)
        RewardScreen(playerHealth.isDead);
        //save day in case player wants to quit

        SIS.DBManager.SetPlayerData("day", new JSONData(enemyManager.currentDay));

        UpdateDayUI();

        SIS.ShopManager.UnlockItems();
        CheckForShopUpgrades(DBManager.GetPlayerData("day").AsInt, DBManager.GetPlayerData("stars").AsInt);
    }

    /// <summary>
    /// Shows the HomeScreen more-apps page only if it is cached. MoreApps differs: it targets
    /// MainMenu, skips the cache check and enables the loading view.
    /// </summary>
    public void moreApps()
    {
        if (Chartboost.hasMoreApps(CBLocation.HomeScreen))
        {
            Chartboost.showMoreApps(CBLocation.HomeScreen);
        }
    }

    /// <summary>
    /// Counters are read back from the database rather than from fields, so they reflect only saved
    /// values.
    /// </summary>
    public void UpdateDayUI()
    {
        dayCounterText.text = DBManager.GetPlayerData("day").AsInt.ToString();
        starCounterText.text = DBManager.GetPlayerData("stars").AsInt.ToString();
        bombCounterText.text = DBManager.GetPlayerData("bombs").AsInt.ToString();
    }

    #region ADVERTISEMENT SDK'S
    //FREE COINS REWARDED VIDEO CHARTBOOST
    public void RewardedVideo()
    {
        // Prefers a cached Chartboost IAPStore rewarded video and otherwise shows the Unity Ads
        // "rewardedVideoZone" placement. This method grants coins only on the Unity Ads path: 100
        // coins when the result is Finished, and nothing when it is skipped or failed.
        if (Chartboost.hasRewardedVideo(CBLocation.IAPStore))
        {
            Chartboost.showRewardedVideo(CBLocation.IAPStore);
        }
        else
        {
            Advertisement.Show("rewardedVideoZone", new ShowOptions()
            {
                pause = true,
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        SIS.DBManager.IncreaseFunds("coins", 100);
                        updateFunds.UpdateValue("100");
                        Debug.Log(result.ToString() + " 100 coins added");
                    }
                }
            });
        }
    }

    //FREE COINS UNITY ADS
    public void UnityVideo()
    {
        // Shows the default Unity Ads placement with no result callback, so this call grants no
        // coins itself.
        Advertisement.Show();
    }

    //FREE COINS INTERSTITIAL CHARTBOOST
    public void RewardedInterstitial()
    {
        // Shows the ad without first checking whether an IAPStore interstitial is cached.
        Chartboost.showInterstitial(CBLocation.IAPStore);
    }

    //FREE COINS MORE APPS CHARTBOOST
    public void MoreApps()
    {
        Chartboost.setShouldDisplayLoadingViewForMoreApps(true);
        Chartboost.showMoreApps(CBLocation.MainMenu);
    }

    //FREE COINS
    public void CheckForFreeCoinAds()
    {
        // Each badge mirrors whether its source can show right now: the IAPStore rewarded video
        // and IAPStore interstitial, which are the locations RewardedVideo and
        // RewardedInterstitial use, plus Unity Ads readiness.
        if (Chartboost.hasRewardedVideo(CBLocation.IAPStore))
        {
            videoBadge.SetActive(true);
        }
        else
        {
            videoBadge.SetActive(false);
        }

        if (Chartboost.hasInterstitial(CBLocation.IAPStore))
        {
            interBadge.SetActive(true);
        }
        else
        {
            interBadge.SetActive(false);
        }

        if (Advertisement.isReady())
        {
            unityVidBadge.SetActive(true);
        }
        else
        {
            unityVidBadge.SetActive(false);
        }
    }

    /// <summary>
    /// Polled every frame. The night ends only when the spawner has finished and the "Enemy" pool
    /// reports a count of zero. StartDay clears night, so it runs once per night.
    /// </summary>
    void Update()
    {
        //if the night is on and there are no more spawning enemies left start the day
        if (night && !enemyManager.isSpawning && PathologicalGames.PoolManager.Pools["Enemy"].Count == 0)
        {
            Debug.Log("all dead start day");
            StartDay();
        }
    }
    #endregion
}
