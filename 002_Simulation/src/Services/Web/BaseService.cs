/*
 * Base for request/response services over a room connection: subclasses build the outgoing message
 * in SetupMessage and read the reply in ParseData. Execute resets the retry state and sends the
 * request, and the ServiceBehaviour's Retry is wired to the same send path, so every retry
 * rebuilds the message. The reply handler is keyed on the sent message's type; a reply of another
 * type is treated as a server error whose first string is the reason. Every failure path sets a
 * reason and ends in ErrorHandling, which defers logging, the failure report and the fail callback
 * through MainThreadCaller.
 */
using System;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Utilities;
using UnityEngine;

namespace Services.Web
{
    public abstract class BaseService
    {
        /// <summary>
        /// Passed to ServiceBehaviour.Failed when a request fails.
        /// </summary>
        protected IServiceFailedAnswer _answer;
        protected ServiceBehaviour _serviceBehaviour;
        /// <summary>
        /// Optional callbacks that subclasses set: success runs after ParseData completes, and fail
        /// runs after the failure has been reported.
        /// </summary>
        protected Action _onSuccessCallback;
        protected Action _onFailCallback;

        private string _messageType;
        private RoomConnection2 _connection;

        /// <summary>
        /// Holds the message built for the current attempt. Its Type is used to match the reply.
        /// </summary>
        private Message _responseMessage;

        protected abstract Message SetupMessage();
        protected abstract void ParseData(Message mex);

        protected BaseService(Enum errorCode)
        {
            _serviceBehaviour = new ServiceBehaviour(errorCode);
            // Retry points at ExecuteRequest, not Execute, so a retry does not reset the
            // behaviour's state.
            _serviceBehaviour.Retry = ExecuteRequest;
        }

        protected BaseService(Enum errorCode, int autoAttempts)
        {
            _serviceBehaviour = new ServiceBehaviour(errorCode, autoAttempts);
            _serviceBehaviour.Retry = ExecuteRequest;
        }

        /// <summary>
        /// This constructor leaves _serviceBehaviour null, so Execute would throw unless a subclass
        /// assigns it.
        /// </summary>
        protected BaseService() { }

        public virtual void Execute()
        {
            _serviceBehaviour.Reset();
            ExecuteRequest();
        }

        private void ExecuteRequest()
        {
            // The message is rebuilt on every attempt, including retries.
            _responseMessage = SetupMessage();

            ServerConnector.GetInstance().ConnectSession(GetConnection, (Exception e, bool serverConfirmation) =>
           {
                // The connection attempt failed, so the reason is recorded before the shared error
                // path runs.
                _serviceBehaviour.reasonID = FailureReason.IMPOSSIBLE_TO_JOIN_ROOM;
                ErrorHandling(e, serverConfirmation);
            });
        }

        private void GetConnection(RoomConnection2 connection)
        {
            try
            {
                _messageType = _responseMessage.Type;
                _connection = connection;
                // Registers the handler before sending, so a reply that arrives quickly is not
                // missed.
                _connection.AddAndClearMessageHandlers(new String[] { _messageType }, (o, m) =>
                {
                    _connection = null;
                    if (m.Type == _messageType)
                    {
                        // An exception from ParseData is reported as DATA_CORRUPTED with a Quit
                        // option. An exception thrown by the success callback is reported
                        // separately, as SUCCESS_FUNCTION_FAILED.
                        ServiceTryCatch.TryCatch(this, () => ParseData(m), () =>
                        {
                            if (_onSuccessCallback != null)
                            {
                                try { _onSuccessCallback(); }
                                catch (Exception e)
                                {
                                    _serviceBehaviour.reasonID = FailureReason.SUCCESS_FUNCTION_FAILED;
                                    _serviceBehaviour.SetAlternativeBehaviourAsQuit(() => UnityEngine.Application.Quit(), "Quit");
                                    ErrorHandling(e);
                                }
                            }
                        },
                        (Exception e) =>
                        {
                            _serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
                            _serviceBehaviour.SetAlternativeBehaviourAsQuit(() => UnityEngine.Application.Quit(), "Quit");
                            ErrorHandling(e);
                        });
                    }
                    else
                    {
                        // A reply of an unexpected type carries the server's reason in its first
                        // string. It is reported with serverConfirmation set to true and a
                        // Continue option.
                        _serviceBehaviour.serverReason = m.GetString(0);

                        _serviceBehaviour.SetAlternativeBehaviourAsCancel(() => { }, "Continue");

                        ErrorHandling(new ServiceErrorException(m.GetString(0)), true);
                    }
                });
                _connection.Send(_responseMessage, (Exception e) =>
                {
                    _serviceBehaviour.reasonID = FailureReason.CLIENT_HAS_BEEN_DISCONNECTED;
                    _serviceBehaviour.SetAlternativeBehaviourAsCancel(() => {  }, "Continue");
                    ErrorHandling(e, true);
                });
            }
            catch (Exception e)
            {
                // Catches exceptions thrown while wiring the handler or sending, for example a
                // null message. These are reported as a setup fault with a Quit option.
                _serviceBehaviour.reasonID = FailureReason.MESSAGE_NOT_CORRECTLY_SETUP;
                _serviceBehaviour.SetAlternativeBehaviourAsQuit(() => UnityEngine.Application.Quit(), "Quit");

                _connection = null;
                ErrorHandling(e);
            }
        }

        //errors can only happen in two places: 
        //either the service has not been correctly setup, the message out or in could contains errors (typos or wrong types)
        //or the service call has not been precessed correctly like an external request.
        private void ErrorHandling(Exception error)
        {
            ErrorHandling(error, false);
        }

        private void ErrorHandling(Exception error, bool serverConfirmation)
        {
            // The queued closure runs later; these locals hold this call's error and flag for it.
            var cache = error;
            var cachedServerConfirmation = serverConfirmation;

            _connection = null;

            // Logging, Failed and the fail callback run when MainThreadCaller processes its queue,
            // not inside the network callback.
            MainThreadCaller.Instance.PushAction(() =>
            {
                Debug.LogError(_serviceBehaviour.errorTitle + " has an issue with " + _serviceBehaviour.errorBody);
                Debug.LogError(cache.Message);
                Debug.LogError("Stacktrace: " + cache.StackTrace);

                _serviceBehaviour.Failed(cache, _answer, cachedServerConfirmation);

                if (_onFailCallback != null)
                    _onFailCallback();
            });
        }
    }
}
