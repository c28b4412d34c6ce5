/*
 * Keeps three slot objects, Update1 to Update3, each holding one shape cloned from prototypes that
 * sit under the WareHouse child and are keyed by object name. Start gathers the slots and
 * prototypes, registers for notifications named after the methods here, and fills the slots. A new
 * player gets the fixed guide list; otherwise the slots come from PlayerPrefs, and any slot with
 * no saved key is filled at random by GenerateNext. GenerateNext refills only slots with no
 * "Block"-tagged child, while UpdateBlockFactory rerolls every slot. After each new guide or
 * generated shape, a "CheckGameOver" notification carries the current slot names. Start must run
 * first, because the other methods use the slots and prototypes it collects.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeFactory : MonoBehaviour
{
    /// <summary>
    /// Guide reads this list by slot index, so it needs at least one entry per slot, and each entry
    /// must be a prototype name under WareHouse.
    /// </summary>
    public static List<string> NewBeeGuideCubeFactory = new List<string>() { "C2", "B1", "E4"};
    /// <summary>
    /// Static, so it outlives this instance; a second Start (scene reload) replaces the entries
    /// with the new scene's prototypes. Prototype names must be unique, or a later one replaces
    /// an earlier one.
    /// </summary>
    private static Dictionary<string, GameObject> blockPrototypes = new Dictionary<string, GameObject> ();

    /// <summary>
    /// Slot i maps to the PlayerPrefs key "Update" + i, in the order Update1, Update2, Update3.
    /// </summary>
    private List<GameObject> updates = new List<GameObject> ();
		// Use this for initialization

	void Start () {
        // Each of these children must exist: a missing one leaves no GameObject to read here.
        GameObject update1 = transform.FindChild ("Update1").gameObject;
        GameObject update2 = transform.FindChild ("Update2").gameObject;
        GameObject update3 = transform.FindChild ("Update3").gameObject;
        GameObject warehouse = transform.FindChild ("WareHouse").gameObject;

        updates.Add (update1);
        updates.Add (update2);
        updates.Add (update3);

        // Every direct child of WareHouse becomes a prototype under its own name; prototypes stay
        // in place and are only cloned.
        foreach (Transform child in warehouse.transform)  {
            blockPrototypes[child.gameObject.name] = child.gameObject;
        }

        NotificationCenter.DefaultCenter ().AddObserver (this, "GenerateNext");
        NotificationCenter.DefaultCenter ().AddObserver (this, "UpdateBlockFactory");
        NotificationCenter.DefaultCenter().AddObserver(this, "initWithSaveData");
        NotificationCenter.DefaultCenter().AddObserver(this, "Save");
        NotificationCenter.DefaultCenter().AddObserver(this, "Guide");

        // Guide adds shapes without clearing the slots first, while initWithSaveData removes what
        // a slot holds before restoring it.
        if (GameDirector.isNewBee)
        {
		    Guide (null);
        }
        else
        {
            initWithSaveData();
        }
	}



    /// <summary>
    /// Only the first child of a slot is saved; an empty slot writes nothing, so its earlier saved
    /// value stays.
    /// </summary>
    void Save () {
        for (int i = 0; i < updates.Count; i ++) {
            if (updates[i].transform.childCount > 0) {
                PlayerPrefs.SetString("Update" + i, updates[i].transform.GetChild(0).name);
            }
        }
    }

    void initWithSaveData () {
            Debug.Log("initWithSaveData initWithSaveData");
       bool needGenerate = false;
        for (int i = 0; i < updates.Count; i ++) {
            // A slot with no saved name marks the factory as needing generation instead of being
            // restored.
            if (PlayerPrefs.GetString("Update" + i) != null && PlayerPrefs.GetString("Update" + i) != string.Empty)
            {
                foreach (Transform child in updates[i].transform)
                {
                    GameObject.Destroy(child.gameObject);
                }
                string key = PlayerPrefs.GetString("Update" + i);
                // The saved name must still be a prototype key, or the dictionary lookup throws.
                GameObject blockOrigin = blockPrototypes[key];
                var block = Instantiate(blockOrigin, Vector3.zero, Quaternion.identity) as GameObject;
                block.transform.SetParent(updates[i].transform);
                block.transform.localPosition = Vector3.zero;
                // Shapes in a slot are shown at 0.55 scale; DragBlockToFill records this scale and
                // restores it when a drop fails.
                block.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                block.transform.localRotation = Quaternion.identity;
                // The clone is renamed to the bare key (dropping Unity's "(Clone)" suffix) because
                // Save, BlockDict.getBlockArray and blockPrototypes all look shapes up by this name.
                block.name = key;
                block.SetActive(true);

            }else
            {
                needGenerate = true;
            }
        }    

        // Called once after the loop, since GenerateNext decides slot by slot which slots to fill.
        if (needGenerate) {
            GenerateNext(null);
        }
    }

	/// <summary>
	/// Saved names are cleared first, and every slot is rerolled with BlockDict.RandomName,
	/// ignoring what it held.
	/// </summary>
	void UpdateBlockFactory (Notification notification) {
		for (int i = 0; i < updates.Count; i ++) {
            PlayerPrefs.SetString("Update" + i, string.Empty);

             // Destroy takes effect at the end of the frame, so until then the old shape stays
             // child 0 and the clone is added after it.
             if (updates[i].transform.childCount > 0) {
                foreach (Transform child in updates[i].transform) 
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            string bKey = BlockDict.RandomName();
            GameObject blockOrigin = blockPrototypes[bKey];
            var block = Instantiate(blockOrigin, Vector3.zero, Quaternion.identity) as GameObject;
            block.transform.SetParent(updates[i].transform);
            block.transform.localPosition = Vector3.zero;
            block.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            block.transform.localRotation = Quaternion.identity;
            block.name = bKey;
            block.SetActive(true);
		}
    }

    void Guide (Notification notification) {
        for (int i = 0; i < updates.Count; i ++) {
            // The notification argument is unused; slot i always gets guide entry i.
            string bKey = NewBeeGuideCubeFactory[i];

            GameObject blockOrigin = blockPrototypes[bKey];
            var block = Instantiate(blockOrigin, Vector3.zero, Quaternion.identity) as GameObject;
            block.transform.SetParent(updates[i].transform);
            block.transform.localPosition = Vector3.zero;
            block.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            block.transform.localRotation = Quaternion.identity;
            block.name = bKey;
            block.SetActive(true);
            // One entry per slot; an empty slot leaves its entry null, so the first post here
            // names only slot 0.
            string[] nextBlockNames = new string[updates.Count];
            for (int j = 0; j < updates.Count; j ++) {
                if (updates[j].transform.childCount > 0) {
                    nextBlockNames[j] = updates[j].transform.GetChild(0).gameObject.name;
                }
            }
            NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "CheckGameOver", nextBlockNames));
        }
    }

	void GenerateNext (Notification notification) {
		for (int i = 0; i < updates.Count; i ++) {
			// A slot counts as empty when none of its children is tagged "Block"; children with
			// other tags don't stop a refill.
			bool result = true;
			if (updates[i].transform.childCount > 0) {
				foreach (Transform child in updates[i].transform) {
					if (child.gameObject.tag == "Block") {
						result = false;
					}
                }
			}

            if (result) {
                // Unlike UpdateBlockFactory, refills come from BlockDict.RandomNameWithLevel.
                string bKey = BlockDict.RandomNameWithLevel();
                GameObject blockOrigin = blockPrototypes[bKey];
                var block = Instantiate(blockOrigin, Vector3.zero, Quaternion.identity) as GameObject;
                block.transform.SetParent(updates[i].transform);
                block.transform.localPosition = Vector3.zero;
                block.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                block.transform.localRotation = Quaternion.identity;
                block.name = bKey;
                block.SetActive(true);
                string[] nextBlockNames = new string[updates.Count];
                for (int j = 0; j < updates.Count; j ++) {
                    if (updates[j].transform.childCount > 0) {
                        nextBlockNames[j] = updates[j].transform.GetChild(0).gameObject.name;
                    }
                }
                // One post for each refilled slot, so refilling all three slots posts three times.
                NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "CheckGameOver", nextBlockNames));
            }

		}
	}
}        
