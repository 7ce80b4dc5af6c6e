/*
 * Drives the promo-code screen as a GuiScreen: Open and Close show or hide the EnterCodeScreen
 * view, and Close also notifies screen-closed listeners. ConfirmCode sends the code to the
 * redeemer and shows a loading dialog until one of the two callbacks removes it. On success the
 * view is told to confirm and a sound event is posted on its game object.
 */
using System;
using Fabric;
using Framework.ES;
using Svelto.IoC;
using Svelto.Context;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class EnterCodeScreenController : GuiScreen, IComponent
{
    public EnterCodeScreen CodeScreen;
    GameObject loadingDialog;

    void _show()
    {
        CodeScreen.Show();
    }

    void _hide()
    {
        CodeScreen.Hide();
    }

    bool iScreenVisible()
    {
        return CodeScreen.IsActive();
    }

#pragma warning disable 1591

    Svelto.Context.GameObjectFactory objectFactory;

    [Inject]
    public Svelto.Context.GameObjectFactory ObjectFactory
    {
        private get { return objectFactory; }
        set { objectFactory = value; }
    }

    PromoCodeRedeemer confirmationService;

    [Inject]
    public PromoCodeRedeemer ConfirmationService
    {
        private get { return confirmationService; }
        set { confirmationService = value; }
    }

#pragma warning restore 1591

    public void AddScreenClosedListener(Action listener)
    {
        screenClosed += listener;
    }

    public void RemoveScreenClosedListener(Action listener)
    {
        screenClosed -= listener;
    }

    public void ConfirmCode(string code)
    {
        // The loading dialog is built after the redemption call is issued, and both the success
        // and failure callbacks destroy it.
        ConfirmationService.RedeemPromoCode(code,
            delegate
            {
                _hideWaitingDialog();
                CodeScreen.Confirm();

                Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506111591),
                    EventAction.PlaySound, null, CodeScreen.gameObject);
            },
            delegate
            {
                _onJoinRoomFailed();
            });

        ShowWaitingDialog();
    }

    void _onJoinRoomFailed()
    {
        _hideWaitingDialog();
    }

    void ShowWaitingDialog()
    {
        // Unity's overloaded null check treats a destroyed dialog as null, so after
        // _hideWaitingDialog a later call builds a fresh dialog, while a second call during a wait
        // reuses the open one.
        if (loadingDialog == null)
        {
            loadingDialog = ObjectFactory.Build(Prefabs.GenericLoadingDialog);
            loadingDialog.name = ResourceStrings.DecodeString(-1506105463);
            loadingDialog.GetComponent<GenericLoadingScreen>().text = ResourceStrings.DecodeString(-1506108376);
            loadingDialog.SetActive(true);
        }
    }

    void _hideWaitingDialog()
    {
        if (loadingDialog)
        {
            UnityEngine.Object.Destroy(loadingDialog);
        }
    }

    #region GuiScreen Members

    public GuiScreens ScreenId()
    {
        return GuiScreens.EnterCodeScreen;
    }

    /// <summary>
    /// Returns fixed settings: the top bar is off screen and Escape is the only shortcut.
    /// </summary>
    public TopBarStyle TopBar()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode ShortCut()
    {
        return ShortCutMode.OnlyEsc;
    }

    public System.Boolean Closable()
    {
        return true;
    }

    public ScreenOpenResult Open()
    {
        _show();
        return ScreenOpenResult.Normal;
    }

    /// <summary>
    /// Always reports success, and listeners run after the view is hidden.
    /// </summary>
    public System.Boolean Close()
    {
        _hide();
        screenClosed();
        return true;
    }

    public System.Boolean IsOpen()
    {
        return iScreenVisible();
    }

    Action screenClosed = delegate { };

    #endregion
}
