/*
 * Debug hooks that act only when a DBManager instance exists: Reset clears all data then re-runs
 * Init, and LevelUp adds one to the stored level and asks ShopManager to unlock items.
 */
using UnityEngine;
using UnityEngine.UI;
using SIS;

public class DebugCalls : MonoBehaviour {

    public void Reset(){
        if(DBManager.GetInstance()){
            DBManager.ClearAll();
            DBManager.GetInstance().Init();
        }
    }

    public void LevelUp(){
        if (DBManager.GetInstance()){
            int level = DBManager.IncrementPlayerData("level", 1);
            if (ShopManager.GetInstance())
                ShopManager.UnlockItems();
            Debug.Log("Leveled up to level: " + level + "! Shop Manager tried to unlock new items.");
        }
    }
}
