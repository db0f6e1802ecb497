/*
 * Level-selection panel that fills a content root with 50 level buttons at start. Each button is
 * unlocked from the completed-levels count and the premium flag in PlayerPrefs. Picking an
 * unlocked level stores its zero-based index under "level" and moves on to the characters menu.
 * While enabled it listens for the premium-levels purchase, which unlocks every button from the
 * second onward and hides the purchase button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class LevelsMenu : BaseMenu
{
    public BaseMenu mainMenu;
    public BaseMenu charactersMenu;
    public Transform contentRoot;
    public GameObject buttonPrefab;
    private List<LevelButton> buttons;
    /// <summary>
    /// Number of buttons built; OnLevelsPurchased indexes buttons up to this count, so both rely on
    /// one button per level.
    /// </summary>
    private int levelsCount = 50;
    public GameObject purchaseButton;
    protected override void Start()
    {
        base.Start();
        CreateButtons();
        PlayerPrefs.SetInt("premium_levels", 1);

        if (PlayerPrefs.GetInt("premium_levels", 0) == 1)
        {
            purchaseButton.SetActive(false);
        }
    }

    void CreateButtons()
    {
        buttons = new List<LevelButton>();
        int completedLevels = PlayerPrefs.GetInt("completed", 0);
        for (var b = 0; b < levelsCount; b++)
        {
            GameObject button = Instantiate(buttonPrefab);
            // Reparenting keeps the world scale, so the scale is reset to one to match the layout.
            button.transform.parent = contentRoot;
            button.transform.localScale = Vector3.one;
            // Example: with completed = 3 and no premium, indices 0 to 3 unlock and show as levels
            // 1 to 4. The premium flag unlocks every index from 1, and index 0 unlocks whenever
            // completed is 0 or more.
            if ((completedLevels >= b && b<40 )|| (b>=1 && PlayerPrefs.GetInt("premium_levels", 0) == 1))
            {
                // A per-iteration copy, so each listener captures its own index rather than the
                // shared loop variable.
                int levelID = b;
                button.GetComponent<LevelButton>().SetLevelLocked(false);
                button.GetComponent<LevelButton>().SetLevelID(levelID + 1);
                button.GetComponent<Button>().onClick.AddListener(() => SelectLevel(levelID));
            }
            else
            {
                button.GetComponent<LevelButton>().SetLevelLocked(true);
            }
            buttons.Add(button.GetComponent<LevelButton>());
        }
       
    }
    public void BackButtonEvent()
    {
        Hide();
        mainMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    private void SelectLevel(int levelID)
    {
        // Stored zero-based, while the button label shows the index plus one.
        PlayerPrefs.SetInt("level", levelID);
        Hide();
        charactersMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    public void PurchaseLevels()
    {
        InAppPurchasing.Purchase("Premium levels");
    }

    public void OnLevelsPurchased()
    {
        PlayerPrefs.SetInt("premium_levels", 1);
        for (var b = 1; b < levelsCount; b++)
        {
            int levelID = b;
            buttons[b].SetLevelLocked(false);
            buttons[b].SetLevelID(levelID + 1);
            buttons[b].GetComponent<Button>().onClick.AddListener(() => SelectLevel(levelID));
        }
        purchaseButton.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribe to events
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
        
    }

    void OnDisable()
    {
        // **NOTE** Remember to unsubscribe when you don’t need IAP anymore to avoid memory leaks.
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
    }

    void PurchaseCompletedHandler(IAPProduct product)
    {
        // Compare product name to identify your product (for simple demonstration - compare names)
        switch (product.Name)
        {
            case "Premium levels":
                OnLevelsPurchased();
                break;
            default: break;
        }
    }
    void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log("The purchase of product " + product.Name + " has failed.");

    }
}
