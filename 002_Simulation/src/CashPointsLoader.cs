/*
 * Loads the galaxy cash entry point table once and then serves later requests from GameDataCache.
 * Execute answers at once from the cache when it is filled. Otherwise LoadFromServer gets a
 * client, opens a session, subscribes OnMessageReceived to the request's message type and sends
 * the request. ParseCashPoints writes the reply into GameDataCache.cashEntryPoints, and the
 * answer's succeed callback then receives a new table built from it. Connection, send and parse
 * failures all go through ReportFailure, which logs them and calls serviceBehaviour.Failed on the
 * main thread.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;
internal sealed class CashPointsLoader : IAnswerOnComplete<GalaxyCashEntryPointTable>, GalaxyCashEntryPointsRequest, IServiceRequest
{
	private IServiceAnswer<GalaxyCashEntryPointTable> answer;

	private ServiceBehaviour serviceBehaviour;

	public CashPointsLoader()
	{
		// The behaviour tags this request with LOAD_CASHPOINTS, and its reasonID and Retry are
		// filled in before a failure is reported through it.
		serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_CASHPOINTS);
	}

	public IServiceRequest SetAnswer(IServiceAnswer<GalaxyCashEntryPointTable> serviceAnswer)
	{
		answer = serviceAnswer;
		// Returning this lets a caller chain SetAnswer(...).Execute().
		return this;
	}

	public void Execute()
	{
		// A null cache means no load has finished yet, so only that case goes to the server; once
		// the cache is set, requests resolve synchronously without a round trip.
		if (GameDataCache.cashEntryPoints == null)
		{
			LoadFromServer();
		}
		else if (answer != null)
		{
			if (answer.succeed != null)
			{
				answer.succeed(new GalaxyCashEntryPointTable(GameDataCache.cashEntryPoints));
			}
		}
	}

	private void LoadFromServer()
	{
		// Retry reruns the whole load, so a retry after a failure reconnects and resends instead
		// of reusing the old session.
		serviceBehaviour.Retry = delegate { LoadFromServer(); };
		ServerConnector.GetInstance().RunWithClient(OnClientReady);
	}

	private void OnClientReady(Client client)
	{
		ServerConnector connector;
		Action<RoomConnection2> onConnected;
		connector = ServerConnector.GetInstance();
		onConnected = delegate(RoomConnection2 connection)
		{
			try
			{
				Message message;
				// Each request carries a fresh GUID string as its only argument.
				message = Message.Create(ResourceStrings.DecodeString(-1506121297), Guid.NewGuid().ToString());
				// The handler is keyed by the request's own type, so the reply is expected under
				// the same message type.
				connection.AddMessageHandler(new string[] { message.Type }, OnMessageReceived);
				// Failures while subscribing or sending are reported to the answer as failures.
				connection.Send(message, delegate(Exception exception) { ReportFailure(exception, false); });
			}
			catch (Exception exception)
			{
				ReportFailure(exception, false);
			}
		};
		// Session failures are reported as non-fatal, whatever the serverError flag says.
		connector.ConnectSession(onConnected, delegate(Exception exception, bool serverError) { ReportFailure(exception, false); });
	}

	private void OnResponseReceived(Message message)
	{
		// The three delegates are the parse step, a success step that hands the newly cached table
		// to succeed, and a failure step that marks the reason DATA_CORRUPTED.
		ServiceTryCatch.TryCatch(this, delegate { ParseCashPoints(message); }, delegate
		{
			if (answer != null)
			{
				if (answer.succeed != null)
				{
					answer.succeed(new GalaxyCashEntryPointTable(GameDataCache.cashEntryPoints));
				}
			}
		}, delegate(Exception exception)
		{
			serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
			OnParseFailed(exception);
		});
	}

	private void OnServerError(PlayerIOError error)
	{
		serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
		ReportFailure(error, true);
	}

	private void OnParseFailed(Exception exception)
	{
		ReportFailure(exception, false);
	}

	private void ReportFailure(Exception exception, bool isFatal)
	{
		// PushAction moves the logging and Failed onto the main thread, whichever thread reported
		// the error.
		MainThreadCaller.Instance.PushAction(delegate
		{
			UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506121250) + exception.Message);
			UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506110516) + exception.StackTrace);
			serviceBehaviour.Failed(exception, answer, isFatal);
		});
	}

	private void ParseCashPoints(Message message)
	{
		uint index;
		GalaxyCashEntryPointTable table;
		int count;
		uint id;
		Dictionary<string, string> entry;
		index = 0u;
		table = new GalaxyCashEntryPointTable();
		// Wire layout: an int count, then for each entry a uint id followed by five strings in
		// fixed order. For example, a count of 2 reads 1 + 2×6 = 13 values. Entries are keyed by
		// the id's decimal string.
		count = message.GetInt(index++);
		for (int i = 0; i < count; ++i)
		{
			id = message.GetUInt(index++);
			entry = new Dictionary<string, string>();
			entry[ResourceStrings.DecodeString(-1506095374)] = message.GetString(index++);
			entry[ResourceStrings.DecodeString(-1506095394)] = message.GetString(index++);
			entry[ResourceStrings.DecodeString(-1506095392)] = message.GetString(index++);
			entry[ResourceStrings.DecodeString(-1506095412)] = message.GetString(index++);
			entry[ResourceStrings.DecodeString(-1506095430)] = message.GetString(index++);
			table.table[id.ToString()] = entry;
		}
		// The cache is set only after every entry has parsed, so a parse that throws leaves it
		// unset and the next Execute goes back to the server.
		GameDataCache.cashEntryPoints = table;
	}

	private void OnMessageReceived(object sender, Message message)
	{
		OnResponseReceived(message);
	}
}
