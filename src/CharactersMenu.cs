/*
 * Character-selection panel. Once its fade-in finishes, each new touch is raycast from the main
 * camera. A hit on a Player-tagged collider whose name is a number stores that number as the
 * chosen character and hands over to the loading menu. Hiding stops the polling and deactivates
 * the 3D characters. While enabled it listens to EasyMobile purchase events and marks the extra
 * character as bought when its product completes.
 */
using EasyMobile;
using UnityEngine;

public class CharactersMenu : BaseMenu
{
    public BaseMenu levelsMenu;
    public BaseMenu loadingMenu;
    public GameObject charactersRoot;
    /// <summary>
    /// Set only after the fade-in completes and cleared on Hide, so touches during the fade are
    /// ignored.
    /// </summary>
    private bool canRaycast;

    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update () {
	    if (canRaycast)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    CheckCharacterSelection(touch.position);
                }
            }
        }
	}

    void CheckCharacterSelection(Vector3 touchPosition)
    {
        Ray ray = Camera.main.ScreenPointToRay(touchPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if(hit.collider.tag=="Player")
            {
                // The collider's name must parse as an integer, such as "2", or int.Parse throws;
                // that number becomes the stored character ID.
                OnCharacterSelected(int.Parse(hit.collider.name));
            }
        }
    }

    public override void Show()
    {
        base.Show();
        charactersRoot.SetActive(true);
    }

    protected override void ShowActions()
    {
        base.ShowActions();
        canRaycast = true;
    }

    public override void Hide()
    {
        base.Hide();
        // The characters are hidden at once, even though the panel itself is still fading out.
        charactersRoot.SetActive(false);
        canRaycast = false;
    }

    public void BackButtonEvent()
    {
        Hide();
        levelsMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    private void OnCharacterSelected(int charID)
    {
        // Read during play as the character ID; OnCharacterDeath indexes the death sounds with
        // this value minus one.
        PlayerPrefs.SetInt("character", charID);
        Hide();
        loadingMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    public void PurchaseCharacter()
    {
        InAppPurchasing.Purchase("Female Character");
    }

    public void OnCharacterPurchased()
    {
        PlayerPrefs.SetInt("char_purchased", 1);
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
            case "Female Character":
                OnCharacterPurchased();
                break;
            default: break;
        }
    }

    void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log("The purchase of product " + product.Name + " has failed.");
    }
}
