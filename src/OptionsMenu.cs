/*
 * Options panel that keeps the sound, music and zoom settings as 0/1 PlayerPrefs flags, all
 * defaulting to on, and offers the Remove Ads purchase. Start sets each toggle slider from its
 * flag and fires the matching on or off event, so whatever listens to those events starts in the
 * stored state. The setters save the flag, and the sound and music setters also update
 * SoundController at once.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : BaseMenu
{
    public BaseMenu mainMenu;

    public GameObject restorePurchasesButton;
    public GameObject purchaseNoAdsButton;

    public ToggleSlider musicSlider;
    public ToggleSlider soundSlider;
    public ToggleSlider zoomSlider;
    protected override void Start()
    {
        base.Start();

        // The restore button is hidden whenever the panel starts.
        restorePurchasesButton.SetActive(false);
        if (PlayerPrefs.GetInt("no_ads", 0) == 1)
        {
            purchaseNoAdsButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            soundSlider.GetComponent<Slider>().value = 1.0f;
            // Invoking the event directly runs its listeners, so they apply the stored setting at
            // start.
            soundSlider.onTurnOn.Invoke();
        }
        else
        {
            soundSlider.GetComponent<Slider>().value = 0;
            soundSlider.onTurnOff.Invoke();
        }

        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            musicSlider.GetComponent<Slider>().value = 1.0f;
            musicSlider.onTurnOn.Invoke();
        }
        else
        {
            musicSlider.GetComponent<Slider>().value = 0;
            musicSlider.onTurnOff.Invoke();

        }

        if (PlayerPrefs.GetInt("zoom", 1) == 1)
        {
            zoomSlider.GetComponent<Slider>().value = 1.0f;
            zoomSlider.onTurnOn.Invoke();
        }
        else
        {
            zoomSlider.GetComponent<Slider>().value = 0;
            zoomSlider.onTurnOff.Invoke();
        }

    }

    public void SetSoundEnabled(bool enabled)
    {
        PlayerPrefs.SetInt("sound", enabled ? 1 : 0);
        // SoundController caches the flags, so it must re-read them for PlaySound to honour the
        // change.
        SoundController.Instance.UpdateSettings();
    }

    public void SetMusicEnabled(bool enabled)
    {
        PlayerPrefs.SetInt("music", enabled ? 1 : 0);
        if (enabled)
        {
            SoundController.Instance.music.Play();
        }
        else
        {
            SoundController.Instance.music.Pause();
        }
    }


    public void SetZoomEnabled(bool enabled)
    {
        // Zoom only saves its flag; no other object is updated at once.
        PlayerPrefs.SetInt("zoom", enabled ? 1 : 0);
    }

    public void PurchaseRemoveAds()
    {
        InAppPurchasing.Purchase("Remove Ads");
    }

    public void OnRemoveAdsPurchased()
    {
        // Persisting the flag also keeps the purchase button hidden on later starts, through the
        // check in Start.
        PlayerPrefs.SetInt("no_ads", 1);
        purchaseNoAdsButton.SetActive(false);
    }
    public void RestorePurchases()
    {
        InAppPurchasing.RestorePurchases();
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

    /// <summary>
    /// Only the Remove Ads product is handled; completions of other products fall through to the
    /// empty default.
    /// </summary>
    void PurchaseCompletedHandler(IAPProduct product)
    {
        // Compare product name to identify your product (for simple demonstration - compare names)
        switch (product.Name)
        {
            case "Remove Ads":
                OnRemoveAdsPurchased();
                break;
            default: break;
        }
    }

    void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log("The purchase of product " + product.Name + " has failed.");

    }

    public void BackButtonEvent()
    {
        Hide();
        mainMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }
}
