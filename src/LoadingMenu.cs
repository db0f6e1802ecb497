/*
 * Once faded in, loads scene build index 1 instead of enabling input.
 */
using UnityEngine.SceneManagement;

public class LoadingMenu : BaseMenu
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void ShowActions()
    {
        SceneManager.LoadScene(1);
    }
}
