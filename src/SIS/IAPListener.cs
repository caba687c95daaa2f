/*
 * Reacts to store and shop events with in-game effects. OnEnable subscribes five handlers to
 * static events on IAPManager and ShopManager, and OnDisable removes the same five, so handlers
 * run only while the component is enabled. Awake caches three BaseHealth buildings, the
 * GameManager and the player's Skin, which the handlers then use directly. A successful purchase
 * marks one-time items as owned and then credits coins, repairs a building or adds a consumable,
 * while a shop selection equips the matching outfit, cape, hat or weapon. Inventory and purchase
 * failures are passed to the shop's message display.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using SimpleJSON;

namespace SIS
{
    //The following script processes the received events from the IAPManager to perform game actions.
    public class IAPListener : MonoBehaviour {
        /// <summary>
        /// When true, purchase, selection and deselection events are written to the Unity log.
        /// </summary>
        public bool debug;
        /// <summary>
        /// Cached in Awake from the object named Farm; the tower and mill fields follow the same
        /// pattern, and the repair purchases use all three.
        /// </summary>
        private BaseHealth repair_farm;
        private BaseHealth repair_tower;
        private BaseHealth repair_mill;
        /// <summary>
        /// Used after a bomb purchase to call UpdateDayUI.
        /// </summary>
        private GameManager gameManager;
        /// <summary>
        /// Found among the Player object's children; every equip action in HandleSelectedItem goes
        /// through it.
        /// </summary>
        private Skin skin;
        private Dictionary<string, List<string>> prevSelection = new Dictionary<string, List<string>>();

        /// <summary>
        /// The events are static and outlive this component, so each += here is matched by a -= in
        /// OnDisable; without that, a disabled or destroyed listener would still be referenced and
        /// called.
        /// </summary>
        void OnEnable () {
            IAPManager.inventoryRequestFailedEvent += HandleFailedInventory;
            IAPManager.purchaseSucceededEvent += HandleSuccessfulPurchase;
            IAPManager.purchaseFailedEvent += HandleFailedPurchase;
            ShopManager.itemSelectedEvent += HandleSelectedItem;
            ShopManager.itemDeselectedEvent += HandleDeselectedItem;
        }
        
        void OnDisable () {
            IAPManager.inventoryRequestFailedEvent -= HandleFailedInventory;
            IAPManager.purchaseSucceededEvent -= HandleSuccessfulPurchase;
            IAPManager.purchaseFailedEvent -= HandleFailedPurchase;
            ShopManager.itemSelectedEvent -= HandleSelectedItem;
            ShopManager.itemDeselectedEvent -= HandleDeselectedItem;
        }

        /// <summary>
        /// Each lookup needs an active scene object with that exact name that holds the component;
        /// GameObject.Find returns null otherwise, the chained GetComponent call then throws, and
        /// the remaining lookups in Awake do not run.
        /// </summary>
        void Awake()
        {
            this.repair_farm = GameObject.Find("Farm").GetComponent<BaseHealth>();
            this.repair_tower = GameObject.Find("Tower").GetComponent<BaseHealth>();
            this.repair_mill = GameObject.Find("Mill").GetComponent<BaseHealth>();
            this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            this.skin = GameObject.Find("Player").GetComponentInChildren<Skin>();
        }

        /// <summary>
        /// Called by IAPManager with the purchased product id. It first updates the shop item's
        /// owned state, then runs the id-specific reward; an id with no matching case gets only the
        /// first step.
        /// </summary>
        public void HandleSuccessfulPurchase(string id)
        {
            if (debug) Debug.Log("HandleSuccessfulPurchase: " + id);

            //check if the item was an unique item, and make it inactive if so
            IAPItem item = null;
            // Without a ShopManager instance, item stays null and the owned-state step is skipped.
            if (ShopManager.GetInstance())
                item = ShopManager.GetIAPItem(id);
            if (item != null)
            {
                // Consumable types are not marked, so only these three types are recorded as
                // owned.
                if (item.type == IAPType.nonConsumable || item.type == IAPType.nonConsumableVirtual || item.type == IAPType.subscription)
                {
                    item.Purchased(true);       //true means: don't show a message
                }
            }
            
            //you may perform purchase actions here if you know that only one item is sold. Otherwise, please use the shopManager hook
            switch (id)
            {
                // Each coin pack adds a fixed amount to the coins currency, e.g. big_coin_pack
                // turns a balance of 500 into 6500, and the message repeats that amount.
                case "coins":
                    DBManager.IncreaseFunds("coins", 1000);
                    ShowMessage("1000 coins were added to your balance!");
                    break;
                case "coin_pack":
                    DBManager.IncreaseFunds("coins", 2500);
                    ShowMessage("2500 coins were added to your balance!");
                    break;
                case "big_coin_pack":
                    DBManager.IncreaseFunds("coins", 6000);
                    ShowMessage("6000 coins were added to your balance!");
                    break;
                case "huge_coin_pack":
                    DBManager.IncreaseFunds("coins", 12000);
                    ShowMessage("12000 coins were added to your balance!");
                    break;
                // These ids only show a confirmation; nothing else is changed here.
                case "no_ads":
                    ShowMessage("Ads disabled!");
                    break;
                case "abo_monthly":
                    ShowMessage("Subscribed to monthly abo!");
                    break;
                case "restore":
                    ShowMessage("Restored transactions!");
                    break;
                // Repair is called on the building cached in Awake under the matching name.
                case "repair_farm":
                    this.repair_farm.Repair();
                    break;
                case "repair_tower":
                    this.repair_tower.Repair();
                    break;
                case "repair_mill":
                    this.repair_mill.Repair();
                    break;
                case "bomb":
                    // Read-modify-write on player data: a stored bombs value of 2 is saved as 3,
                    // then UpdateDayUI is called on the cached GameManager.
                    int bombs = DBManager.GetPlayerData("bombs").AsInt;
                    DBManager.SetPlayerData("bombs", new JSONData(bombs + 1));
                    this.gameManager.UpdateDayUI();
                    break;
                case "health":
                    // Same increment pattern for medikits, e.g. 0 becomes 1, followed by a message
                    // instead of a UI refresh.
                    int medikits = DBManager.GetPlayerData("medikits").AsInt;
                    DBManager.SetPlayerData("medikits", new JSONData(medikits + 1));
                    ShowMessage("A medikit has been added to your inventory!");
                    break;
                // Buying these ids changes nothing in this switch; farmer, rambo, pink and the two
                // capes are applied when selected, in HandleSelectedItem.
                case "farmer":
                    break;
                case "rambo":
                    break;
                case "pink":
                    break;
                case "superHeroCape":
                    break;
                case "vampireCape":
                    break;
            }
            
        }

        //show a simple UI message
        private void ShowMessage(string text)
        {
            // Messages are dropped without notice when no ShopManager instance exists.
            if (ShopManager.GetInstance())
                ShopManager.ShowMessage(text);
        }

        /// <summary>
        /// The error string is shown unchanged, and only when a ShopManager instance exists;
        /// HandleFailedPurchase below behaves the same way.
        /// </summary>
        private void HandleFailedInventory(string error)
        {
            //when the user opens the market, we try to fetch inventory data. On failure, this message will be sent
            //you may display a message to the user
            if (ShopManager.GetInstance())
                ShopManager.ShowMessage(error);
        }

        private void HandleFailedPurchase(string error)
        {
            //if a purchase fails, this message will be sent here
            //you may display a message to the user
            if (ShopManager.GetInstance())
                ShopManager.ShowMessage(error);
        }

        /// <summary>
        /// Each id maps to one Skin call: outfits go through SetSkin with a second argument chosen
        /// per outfit, capes through SetCape, headwear and sunglasses through SetHat, and weapons
        /// through SetWeapon. An id not listed does nothing beyond the debug log.
        /// </summary>
        private void HandleSelectedItem(string id)
        {
            //when a user selects an item, this message is sent here
            //you may perform actions on selecting the item, eg select it in the game
            //the item will only be selected by code or by clicking the button - make sure to change the sprite of the button to show that the item was selected
            if (debug) Debug.Log("Selected: " + id);
            
            switch (id)
            {
                // Most outfits pass male as the second argument; pink, archerGirl, teacher, elf,
                // pumki and wizard pass a different value.
                case "farmer":
                    this.skin.SetSkin("farmer", "male");
                    break;
                case "rambo":
                    this.skin.SetSkin("rambo", "male");
                    break;
                case "pink":
                    this.skin.SetSkin("pink", "femaleDoublePigTail");
                    break;
                case "archerGirl":
                    this.skin.SetSkin("archerGirl", "femalePigTail");
                    break;
                case "astronaut":
                    this.skin.SetSkin("astronaut", "male");
                    break;
                case "cop":
                    this.skin.SetSkin("cop", "male");
                    break;
                case "convict":
                    this.skin.SetSkin("convict", "male");
                    break;
                case "elf":
                    this.skin.SetSkin("elf", "santa");
                    break;
                case "fireFighter":
                    this.skin.SetSkin("fireFighter", "male");
                    break;
                case "knight":
                    this.skin.SetSkin("knight", "male");
                    break;
                case "ninja":
                    this.skin.SetSkin("ninja", "male");
                    break;
                case "pirate":
                    this.skin.SetSkin("pirate", "male");
                    break;
                case "roboter":
                    this.skin.SetSkin("roboter", "male");
                    break;
                case "teacher":
                    this.skin.SetSkin("teacher", "femalePigTail");
                    break;
                case "mumy":
                    this.skin.SetSkin("mumy", "male");
                    break;
                case "pumki":
                    this.skin.SetSkin("pumki", "pumkin");
                    break;
                case "skelly":
                    this.skin.SetSkin("skelly", "male");
                    break;
                case "swampy":
                    this.skin.SetSkin("swampy", "male");
                    break;
                case "yeti":
                    this.skin.SetSkin("yeti", "male");
                    break;
                case "wizard":
                    this.skin.SetSkin("wizard", "wizard");
                    break;
                case "superHeroCape":
                    this.skin.SetCape("superHeroCape");  //superHeroCape
                    break;
                case "vampireCape":
                    this.skin.SetCape("vampireCape");  //vampireCape
                    break;
                // cape_none is passed to SetCape like any other cape id and is not handled
                // specially here.
                case "cape_none":
                    this.skin.SetCape("cape_none");  //none
                    break;
                case "farmerHat":
                    this.skin.SetHat("farmerHat");  //farmerHat
                    break;
                case "bunnyHat":
                    this.skin.SetHat("bunnyHat");  //bunnyHat
                    break;
                case "pirateHat":
                    this.skin.SetHat("pirateHat");  //pirateHat
                    break;
                case "bandana":
                    this.skin.SetHat("bandana");  //bandana
                    break;
                case "sunglasses":
                    this.skin.SetHat("sunglasses");  //sunglasses
                    break;
                case "crown":
                    this.skin.SetHat("crown");  //crown
                    break;
                case "dragonMaskGreen":
                    this.skin.SetHat("dragonMaskGreen");  //dragonMaskGreen
                    break;
                case "dragonMaskRed":
                    this.skin.SetHat("dragonMaskRed");  //dragonMaskRed
                    break;
                case "buechse":
                    this.skin.SetWeapon("buechse");  //buechse
                    break;
                case "shotgun":
                    this.skin.SetWeapon("shotgun");  //shotgun
                    break;
                case "ak":
                    this.skin.SetWeapon("ak");  //ak
                    break;
                case "minigun":
                    this.skin.SetWeapon("minigun");  //minigun
                    break;
                case "grenadeLauncher":
                    this.skin.SetWeapon("grenadeLauncher");  //grenadeLauncher
                    break;
            }
            
        }

        /// <summary>
        /// Only logs when debug is on; nothing equipped in HandleSelectedItem is undone here.
        /// </summary>
        private void HandleDeselectedItem(string id)
        {
            //when the user deselects an item, this message will be sent here
            //you may perform game actions to deselect items
            if (debug) Debug.Log("Deselected: " + id);
        }

    }
}
