/*
 * Starts a coin purchase for the injected session and reports the outcome through the answer set
 * by SetAnswer. Inject must run before Execute, because SetupMessage and Execute both read
 * sessionInfo. For Steam sessions, Execute registers a Steam micro-transaction authorization
 * callback and then runs the base request built by SetupMessage; success or failure is reported
 * only when Steam's response arrives. Other sessions ask the PayVault for buy-coins data and open
 * the returned address in a browser. PayVault errors go through HandleCrash, which passes them to
 * the service behaviour on the main thread.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.DataStructures;

sealed internal class BuyCoinsService : BaseService, IAnswerOnComplete<TickStamp>, IServiceRequest<PlayerSessionInfo>, PurchaseRequest3
{
    /// <summary>
    /// Kept so that OnMicroTxnAuthorization can unregister it after the first response.
    /// </summary>
    private Steamworks.Callback<Steamworks.MicroTxnAuthorizationResponse_t> steamAuthCallback;
    private PlayerSessionInfo sessionInfo;

    public BuyCoinsService()
    {
        _serviceBehaviour = new ServiceBehaviour(RequestKind.BUY_GC);
    }

    public IServiceRequest SetAnswer(IServiceAnswer<TickStamp> answer)
    {
        _answer = answer;
        return this;
    }

    public void Inject(PlayerSessionInfo data)
    {
        sessionInfo = data;
    }

    protected override Message SetupMessage()
    {
        // Description is parsed as a decimal amount and scaled by 100 before being sent as text,
        // so "2.5" becomes 250 and is sent as "250". The Steam id is sent as its decimal string
        // and Kind as its integer value.
        Message message = Message.Create(ResourceStrings.DecodeString(-1506120991), (int)sessionInfo.Kind, sessionInfo.OwnerSteamId.m_SteamID.ToString(), sessionInfo.LobbyName, sessionInfo.Password,
                                        (float.Parse(sessionInfo.Description) * 100).ToString(), sessionInfo.Region, sessionInfo.Version);
        return message;
    }

    public override void Execute()
    {
        if (sessionInfo.Kind == PlayerSessionInfo.ConnectionType.Steam)
        {
            // The callback is created before base.Execute sends the request, so the authorization
            // response that Steam raises afterwards already has a handler.
            steamAuthCallback = new Steamworks.Callback<Steamworks.MicroTxnAuthorizationResponse_t>(OnMicroTxnAuthorization);
            base.Execute();
        }
        else
        {
            // A retry repeats the whole Execute, including the PayVault lookup below.
            _serviceBehaviour.Retry = delegate()
            {
                Execute();
            };

            _serviceBehaviour.SetAlternativeBehaviourAsCancel(OnCancel, ResourceStrings.DecodeString(-1506103043));

            ServerConnector.GetInstance().RunWithClient(delegate(Client client)
            {
                // Query data for the lookup: the lobby name, the password, the region under two
                // keys, and two fixed entries.
                Dictionary<string, string> priceInfoData = new Dictionary<string, string>
                {
                    { ResourceStrings.DecodeString(-1506121021), sessionInfo.LobbyName },
                    { ResourceStrings.DecodeString(-1506099871), sessionInfo.Password },
                    { ResourceStrings.DecodeString(-1506121038), sessionInfo.Region },
                    { ResourceStrings.DecodeString(-1506121054), sessionInfo.Region },
                    { ResourceStrings.DecodeString(-1506099917), ResourceStrings.DecodeString(-1506121071) },
                    { ResourceStrings.DecodeString(-1506121082), ResourceStrings.DecodeString(-1506121076) }
                };

                if (UnityEngine.Application.isEditor)
                {
                    priceInfoData[ResourceStrings.DecodeString(-1506120845)] = ResourceStrings.DecodeString(-1506099465);
                }

                // Web sessions and the other non-Steam kinds use different lookup keys, and below
                // they read different entries of the result.
                string key = (sessionInfo.Kind == PlayerSessionInfo.ConnectionType.Web ? ResourceStrings.DecodeString(-1506120859) : ResourceStrings.DecodeString(-1506120856));
                client.PayVault.GetBuyCoinsInfo(key, priceInfoData,
                    delegate(Dictionary<string, string> priceInfoForURL)
                    {
                        if (sessionInfo.Kind == PlayerSessionInfo.ConnectionType.Web)
                        {
                            UnityEngine.Debug.Log(ResourceStrings.DecodeString(-1506120891) + priceInfoForURL[ResourceStrings.DecodeString(-1506120888)]);
                            UnityEngine.Application.OpenURL(priceInfoForURL[ResourceStrings.DecodeString(-1506120888)]);
                        }
                        else
                        {
                            // Non-Web sessions append a fixed suffix to the returned entry before
                            // logging and opening it.
                            UnityEngine.Debug.Log(ResourceStrings.DecodeString(-1506120891) + priceInfoForURL[ResourceStrings.DecodeString(-1506120904)] + ResourceStrings.DecodeString(-1506120942));
                            UnityEngine.Application.OpenURL(priceInfoForURL[ResourceStrings.DecodeString(-1506120904)] + ResourceStrings.DecodeString(-1506120942));
                        }
                    },
                    OnPayVaultError
                );
            }
            );
        }
    }

    private void OnMicroTxnAuthorization(Steamworks.MicroTxnAuthorizationResponse_t steamResult)
    {
        // Unregistered first, so a second response cannot run this handler again.
        steamAuthCallback.Unregister();

        // Only an authorized result reaches succeed, carrying Steam's order id in TickStamp.Ticks.
        // An unauthorized one reports a STEAM_AUTHORIZATION_FAILED behaviour through failed.
        if (steamResult.m_bAuthorized == 1)
        {
            // _answer is stored as a wider type, so it is cast back; a failed cast or a null
            // succeed drops the result without a report.
            var successAnswer = _answer as IServiceAnswer<TickStamp>;
            if (successAnswer != null)
            {
                if (successAnswer.succeed != null)
                {
                    TickStamp orderResult = new TickStamp();
                    orderResult.Ticks = steamResult.m_ulOrderID;
                    successAnswer.succeed(orderResult);
                }
            }
        }
        else if(_answer != null && _answer.failed != null)
        {
            _answer.failed(new ServiceBehaviour(RequestKind.STEAM_AUTHORIZATION_FAILED, ResourceStrings.DecodeString(-1506112068)));
        }
    }

    private void OpenUrl(string url)
    {
        try
        {
            System.Diagnostics.Process.Start(url);
        }
        catch (System.ComponentModel.Win32Exception ex)
        {
            // A Win32Exception is reported only for this one error code; other Win32 errors are
            // swallowed.
            if (ex.ErrorCode == -2147467259)
                HandleCrash(ex);
        }
        catch (System.Exception ex)
        {
            HandleCrash(ex);
        }
    }

    /// <summary>
    /// Nothing is read from the server reply; Steam purchases finish in OnMicroTxnAuthorization.
    /// </summary>
    protected override void ParseData(Message m)
    {

    }

    private void HandleCrash(System.Exception e)
    {
        HandleCrash(e, false);
    }

    private void HandleCrash(System.Exception e, bool startCoroutine)
    {
        // Logging and the Failed report are queued through MainThreadCaller instead of running on
        // the calling thread.
        MainThreadCaller.Instance.PushAction(delegate { UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506121212) + e.Message);
                                                        UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506110516) + e.StackTrace);
                                                        _serviceBehaviour.Failed(e, _answer, startCoroutine); });
    }

    private static void OnCancel()
    {
    }

    /// <summary>
    /// PlayerIOError is passed as an exception, so PayVault failures take the same path as other
    /// errors.
    /// </summary>
    private void OnPayVaultError(PlayerIOError error)
    {
        HandleCrash(error);
    }
}
