/*
 * Title panel whose buttons fade it out and fade in the levels or options panel while playing a
 * click sound; the exit button plays the click and quits the application.
 */
using UnityEngine;

public class MainMenu : BaseMenu
{
    public BaseMenu optionsMenu;
    public BaseMenu levelsMenu;

    protected override void Start()
    {
        base.Start();
    }

    public void PlayButtonEvent()
    {
        Hide();
        levelsMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    public void OptionsButtonEvent()
    {
        Hide();
        optionsMenu.Show();
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
    }

    public void ExitButtonEvent()
    {
        SoundController.Instance.PlaySound(SoundController.Instance.clickSound);
        Application.Quit();
    }
}
