/*
 * Quit confirmation dialog: opening it plays an interstitial ad tagged "exit_game", confirming
 * calls Application.Quit, and closing hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : UIBase
{
    public Button sureBtn;
    public Button closeBtn;
    private void Start()
    {
        sureBtn.onClick.AddListener(() => { Application.Quit(); });
        closeBtn.onClick.AddListener(Hide);
    }

    public override void Show()
    {
        base.Show();
        ControlsBase<AdControl>.Instance.ShowIntAd("exit_game");
    }

    private void Update()
    {
        
    }
}
