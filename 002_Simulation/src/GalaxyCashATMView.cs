/*
 * Drives the premium-currency purchase screen. DisplayGalaxyCashEntryPoints fills one label row
 * per offered pack, then signal-chain messages arriving at Listen pick a pack index, a currency or
 * a button. The picked index is shared by labels and currencies, so every offer sent to the
 * mediator combines that pack's key, its shown price and the index. SwitchToSteam asks for a Steam
 * offer straight away. SwitchToStandard copies the picked row into the payment panel, whose PayPal
 * and SuperRewards buttons send the other offers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.Communication.SignalChain;

public sealed class GalaxyCashATMView : MonoBehaviour, InjectableBehaviour, IGalaxyCashATMView, IChainListener
{
    public GalaxyCashLabel[] labels;
    public GameObject paymentPanel;
    public GalaxyCashLabel selection;
    public UIToggleButtonGroup buttonGroup;
    /// <summary>
    /// Index of the picked pack; it is 0 until an int message arrives.
    /// </summary>
    int selected;
    RealMoneyCurrency rmc;
    List<string> currencies = new List<string>();

    bool isVisible;
    IScreenComponent _galaxyCashMediator;
    [Inject] internal IScreenComponent GalaxyCashMediator { private get { return _galaxyCashMediator; } set { _galaxyCashMediator = value; } }

    public void OnDependenciesInjected()
    {
        GalaxyCashMediator.SetView(this);
    }

    /// <summary>
    /// The generic message is converted through Convert.ToInt32 because T cannot be cast straight
    /// to an enum; the boxed enum converts to its underlying value, which is then cast back.
    /// </summary>
    public void Listen<T>(T message)
    {
        if (message is int)
        {
            selected = Convert.ToInt32(message);
            GalaxyCashMediator.Pause();
        }
        else if (message is RealMoneyCurrency)
        {
            rmc = (RealMoneyCurrency) Convert.ToInt32(message);
            GalaxyCashMediator.SetCurrency(rmc);
        }
        else if (message is ButtonType)
        {
            var bt = (ButtonType) Convert.ToInt32(message);

            if (bt == ButtonType.BuyGCPayPal)
            {
                GalaxyCashMediator.ShowOffer(new PlayerSessionInfo(PlayerSessionInfo.ConnectionType.PayPal,
                    currencies[selected], labels[selected].price.text, ResourceStrings.DecodeString(-1506095572) + selected));
            }
            if (bt == ButtonType.BuyGCSuperRewards)
            {
                GalaxyCashMediator.ShowOffer(new PlayerSessionInfo(PlayerSessionInfo.ConnectionType.SuperRewards,
                    currencies[selected], labels[selected].price.text, ResourceStrings.DecodeString(-1506095572) + selected));
            }
            if (bt == ButtonType.Cancel)
            {
                // Cancel restores the pack buttons and hides the payment panel, returning to the
                // pack list.
                buttonGroup.OnEnable();
                paymentPanel.SetActive(false);
            }
        }
    }

    public void DisplayGalaxyCashEntryPoints(GalaxyCashEntryPointTable table, string currencyView, string currency)
    {
        // Only the first labels.Length entries are shown and extra packs are skipped. Each key
        // must parse as an integer and each inner table must hold the currency key, or the call
        // throws.
        int i = 0;
        foreach (var kvp in table.table)
        {
            if (i < labels.Length)
            {
                labels[i].currencyType.text = currencyView;
                labels[i].quantity.text = string.Format(ResourceStrings.DecodeString(-1506095598), int.Parse(kvp.Key)) +
                                          ResourceStrings.DecodeString(-1506095611);
                currencies.Add(kvp.Key);
                labels[i].price.text = kvp.Value[currency];
                i++;
            }
        }
    }

    void ShowWebPayments()
    {
        GalaxyCashLabel label = labels[selected];

        selection.quantity.text = label.quantity.text;
        selection.price.text = label.price.text;
        selection.currencyType.text = label.currencyType.text;

        paymentPanel.SetActive(true);
    }

    public void SwitchToSteam()
    {
        PurchaseUsingSteam();
    }

    public void SwitchToStandard()
    {
        ShowWebPayments();
    }

    void PurchaseUsingSteam()
    {
        GalaxyCashMediator.ShowOffer(new PlayerSessionInfo(PlayerSessionInfo.ConnectionType.Steam,
                    currencies[selected], labels[selected].price.text, ResourceStrings.DecodeString(-1506095572) + selected));
    }

    public void Show()
    {
        isVisible = true;
        buttonGroup.OnEnable();
        gameObject.SetActive(true);
        // The payment panel is hidden on every Show so the screen always opens on the pack list.
        paymentPanel.SetActive(false);
    }

    public void Hide()
    {
        isVisible = false;
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return isVisible;
    }
}
