/*
 * Wraps one SignalR hub connection whose URL comes from the preference cache, and exposes connect
 * and disconnect, typed handler registration, invoke helpers and a connection-quality rating.
 * Initialize builds the connection with the given headers and automatic reconnect, then hooks the
 * Closed, Reconnecting and Reconnected callbacks; Connect calls Initialize when needed, registers
 * the technical chat handlers and then starts. Every handler added through Subscribe is kept as a
 * disposable, so Disconnect can remove them all before stopping. The lifecycle callbacks record
 * timestamps that EvaluateConnectionQuality counts over the last minute to rate the link and raise
 * ConnectionQualityChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using Microsoft.AspNetCore.SignalR.Client;

namespace QuateRen.PelraNex.Mobile.Common.Communication
{
	public class SignalRCommunicator
	{
		#region Constants

		public const string AuthorizationHeader = "Authorization";
		public const string DeviceId = "DeviceId";
		public const string DriverId = "DriverId";
		public const string CustomerId = "CustomerId";
		/// <summary>
		/// ValidateRemoteCertificate compares this against the upper-cased certificate subject, so
		/// the match ignores the subject's case.
		/// </summary>
		public const string CertificateSubject = "DIGITAXI";

		#endregion

		#region Fields

		private string _serverPath;
		private string _hubName;
		/// <summary>
		/// Set only by Initialize; Connect checks it to build a connection on first use.
		/// </summary>
		private bool _initalized;
		private HubConnection _hubConnection;
		private PreferenceCacheBase _preferenceCacheBase;
		/// <summary>
		/// Holds the registrations returned by HubConnection.On; disposing one removes that handler
		/// from the connection.
		/// </summary>
		private List<IDisposable> _events;
		/// <summary>
		/// Keeps Connect from registering the chat handlers twice on the same connection;
		/// Initialize and UnsubscribeFromAllEvents reset it.
		/// </summary>
		private bool _technicalChatSubscribed;
		/// <summary>
		/// The header dictionary captured inside the WithUrl options delegate, so SetHeader can
		/// change headers after Initialize; it stays null until that delegate has run.
		/// </summary>
		private IDictionary<string, string> _httpHeaders;

		public event EventHandler<CommonMobileEnumValues.ConnectionQuality> ConnectionQualityChanged;
		public event Action<bool> TechnicalChatAdminPresenceChanged;
		public event Action<long?, string, DateTime> TechnicalChatMessageSentToDriver;
		public event Action SignalRExceptionOccured;

		/// <summary>
		/// Written only by EvaluateConnectionQuality, just before ConnectionQualityChanged is
		/// raised.
		/// </summary>
		public CommonMobileEnumValues.ConnectionQuality ConnectionQuality = CommonMobileEnumValues.ConnectionQuality.Disconnected;
		/// <summary>
		/// Reconnecting and Closed callbacks append to these lists, and only Disconnect clears
		/// them; quality counts only entries from the last minute.
		/// </summary>
		private List<DateTime> _reconnectTimes = new List<DateTime>();
		private List<DateTime> _disconnectTimes = new List<DateTime>();
		

		#endregion


		public SignalRCommunicator()
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(SignalRCommunicator)}: Constructor called.");
			_hubName = "DigiTaxiHub";
			_preferenceCacheBase = Resolver.Resolve<PreferenceCacheBase>();
			_events = new List<IDisposable>();
		}

		/// <summary>
		/// Initializes the SignalR service.
		/// </summary>
		public void Initialize(params (string name, string value)[] httpHeaders)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Initialize)}: SignalR service initialization.");
			_serverPath = _preferenceCacheBase.LastSignalRServer;
			if (_serverPath?.EndsWith("/digiTaxiHubV2") == false)
			{
				if (_serverPath.Last() != '/')
				{
					_serverPath += "/";
				}

				_serverPath += "digiTaxiHubV2";
			}
			// Headers are applied inside the WithUrl options delegate. Automatic reconnect means a
			// dropped link first raises Reconnecting and Reconnected, and raises Closed only when
			// the connection ends.
			_hubConnection = new HubConnectionBuilder()
				.WithUrl(_serverPath, httpOptions =>
				{
					foreach (var header in httpHeaders)
					{
						MobileLogger.Instance.LogInfo(
							$"{nameof(SignalRCommunicator)} at {nameof(Initialize)}: Setting header={header.name}");
						httpOptions.Headers.Add(header.name, header.value);
					}

					_httpHeaders = httpOptions.Headers;
				})
				.WithAutomaticReconnect().Build();

			// Subscribe to connection closed event
			_hubConnection.Closed += OnConnectionClosed;
			// Both callbacks log an audit entry and re-rate the connection.
			_hubConnection.Reconnecting += OnReconnecting;
			_hubConnection.Reconnected += OnReconnected;
			// The new connection has no handlers yet, so the next Connect registers the chat handlers.
			_technicalChatSubscribed = false;
			// Marks the connection as built even if the path was null, so Connect will not call
			// Initialize again.
			_initalized = true;
		}


		/// <summary>
		/// Adds or overwrites one header in the captured dictionary. A missing key yields a default
		/// pair whose Key is null, which takes the Add branch; an existing key is overwritten by
		/// the indexer.
		/// </summary>
		public void SetHeader((string name, string value) header)
		{
			if (string.IsNullOrWhiteSpace(_httpHeaders.FirstOrDefault(z => z.Key == header.name).Key))
			{
				_httpHeaders.Add(header.name, header.value);
			}
			else
			{
				_httpHeaders[header.name] = header.value;
			}
		}



		/// <summary>
		/// A connection that was never built counts as Disconnected, so the properties below are
		/// false before Initialize.
		/// </summary>
		private HubConnectionState ConnectionState => _hubConnection?.State ?? HubConnectionState.Disconnected;

		public bool IsConnected => ConnectionState == HubConnectionState.Connected;

		/// <summary>
		/// True for both the first start and an automatic reconnect.
		/// </summary>
		public bool IsConnecting => ConnectionState == HubConnectionState.Connecting ||
									ConnectionState == HubConnectionState.Reconnecting;


		/// <summary>
		/// Only a close caused by an error raises SignalRExceptionOccured. The close is always
		/// timestamped and re-rated as Disconnected.
		/// </summary>
		private async Task OnConnectionClosed(Exception exception)
		{
			MobileLogger.Instance.LogInfo("SignalR disconnected.");
			if (exception != null)
			{
				SignalRExceptionOccured?.Invoke();
				MobileLogger.Instance.LogException(exception, "Last SignalR disconnection was because of an exception.");
			}

			_disconnectTimes.Add(DateTime.Now);
			
			EvaluateConnectionQuality(HubConnectionState.Disconnected);
		}

		private async Task OnReconnected(string arg)
		{
			AuditLogger.Instance.LogAudit(CommonMobileEnumValues.AuditGeneralActionType.SignalRReconnected,
				"SignalRCommunicator-OnReconnected", null, null);
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(OnReconnected)}: Reconnected. {arg}");
			EvaluateConnectionQuality(HubConnectionState.Connected);
		}

		private async Task OnReconnecting(Exception exception)
		{
			AuditLogger.Instance.LogAudit(CommonMobileEnumValues.AuditGeneralActionType.SignalRReconnecting,
				"SignalRCommunicator-OnReconnecting", null, null);
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(OnReconnecting)}: Reconnecting. {exception}");
			// Each reconnect attempt adds a timestamp, which lowers the rating given once the link
			// is back.
			_reconnectTimes.Add(DateTime.Now);
			EvaluateConnectionQuality(HubConnectionState.Reconnecting);
		}

		/// <summary>
		/// Exits without starting when the state is anything but Disconnected. A failed StartAsync
		/// is logged and not rethrown, so callers should check IsConnected afterwards.
		/// </summary>
		public async Task Connect()
		{
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: Method entered.");
			if (!_initalized)
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: Initializing SignalR service.");
				// Called without headers, so a connection built here sends none unless SetHeader
				// adds them later.
				Initialize();
			}

			if (_hubConnection == null)
			{
				MobileLogger.Instance.LogError($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: _hubConnection is null.");
				return;
			}

			// Registers the chat handlers before StartAsync, so messages pushed right after the
			// handshake are not missed. They are registered only once until unsubscribed.
			if (!_technicalChatSubscribed)
			{
				// Runs before the state check below, so the handlers are registered even when the
				// connection is already running.
				SubscribeToTechnicalChatEvents();
				_technicalChatSubscribed = true;
			}
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: ConnectionState={_hubConnection.State}");
			if (_hubConnection.State != HubConnectionState.Disconnected)
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: Connection established.");
				return;
			}

			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Connect)}: Starting connection");
				await _hubConnection.StartAsync();
				// Rates the state StartAsync left, so a successful start raises
				// ConnectionQualityChanged.
				EvaluateConnectionQuality(_hubConnection.State);
			}
			catch (Exception e)
			{
				MobileLogger.Instance.LogException(e, "Starting SignalR connection failed.");
			}
		}

		/// <summary>
		/// Its signature matches the TLS remote certificate callback. It accepts a certificate only
		/// by its subject text, and it logs policyErrors without letting them change the result.
		/// </summary>
		private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain,
			System.Net.Security.SslPolicyErrors policyErrors)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(ValidateRemoteCertificate)}: {nameof(sender)}={sender.ToDebugString()}, {nameof(policyErrors)}={policyErrors}");
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(ValidateRemoteCertificate)}: Certificate subject={cert.Subject}");
			var result = cert.Subject.ToUpper().Contains(CertificateSubject);
			if (!result)
			{
				MobileLogger.Instance.LogInfo(
					$"SignalRCommunicator at ValidateRemoteCertificate: Invalid certificate, Subject does not contain DIGITAXI");
			}

			return result;
		}

		/// <summary>
		/// Removes all handlers first, then stops. The timestamp history is cleared only when
		/// StopAsync succeeds, so the next connection starts with a fresh rating.
		/// </summary>
		public async Task Disconnect()
		{
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Disconnect)}: Method entered.");
			if (_hubConnection == null)
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Disconnect)}: _hubConnection is null");
				return;
			}

			if (_hubConnection.State == HubConnectionState.Disconnected)
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Disconnect)}: Hub is already Disconnected");
				return;
				
			}

			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Disconnect)}: Unsubscribing from events.");
				// Also resets the chat flag, so the next Connect registers the chat handlers
				// again.
				UnsubscribeFromAllEvents();
				MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(Disconnect)}: Stopping hub connection.");
				await _hubConnection.StopAsync();
				_reconnectTimes.Clear();
				_disconnectTimes.Clear();
			}
			catch (Exception e)
			{
				MobileLogger.Instance.LogException(e, "Stopping hub connection failed.");
			}
		}

		public void SubscribeToTechnicalChatEvents()
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(SubscribeToTechnicalChatEvents)}: Method entered.");
			// The explicit Action types pick the one- and three-argument Subscribe overloads,
			// which set the argument types SignalR deserializes into.
			Subscribe("TechnicalChatAdminPresenceChanged", new Action<bool>(FireTechnicalChatAdminPresenceChanged));
			Subscribe("TechnicalChatMessageSentToDriver", new Action<long?, string, DateTime>(FireTechnicalChatMessageSentToDriver));
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(SubscribeToTechnicalChatEvents)}: Method finished.");
		}
		

		/// <summary>
		/// The typed lambda tells HubConnection.On which argument types to deserialize. Requires a
		/// built connection, and subscribing the same name twice adds a second handler that fires
		/// as well.
		/// </summary>
		public void Subscribe<T>(string functionName, Action<T> callback)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Subscribe)}: Subscribing to {functionName} SignalR event");
			_events.Add(_hubConnection.On(functionName, (T parameter) => { callback(parameter); }));
		}

		public void Subscribe<T1, T2>(string functionName, Action<T1, T2> callback)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Subscribe)}: Subscribing to {functionName} SignalR event");
			_events.Add(_hubConnection.On(functionName, (T1 p1, T2 p2) => { callback(p1, p2); }));
		}

		public void Subscribe<T1, T2, T3>(string functionName, Action<T1, T2, T3> callback)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Subscribe)}: Subscribing to {functionName} SignalR event");
			_events.Add(_hubConnection.On(functionName, (T1 p1, T2 p2, T3 p3) => { callback(p1, p2, p3); }));
		}

		public void Subscribe<T1, T2, T3, T4>(string functionName, Action<T1, T2, T3, T4> callback)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Subscribe)}: Subscribing to {functionName} SignalR event");
			_events.Add(_hubConnection.On(functionName, (T1 p1, T2 p2, T3 p3, T4 p4) => { callback(p1, p2, p3, p4); }));
		}

		public void Subscribe<T1, T2, T3, T4, T5>(string functionName, Action<T1, T2, T3, T4, T5> callback)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Subscribe)}: Subscribing to {functionName} SignalR event");
			_events.Add(_hubConnection.On(functionName,
				(T1 p1, T2 p2, T3 p3, T4 p4, T5 p5) => { callback(p1, p2, p3, p4, p5); }));
		}

		/// <summary>
		/// Disposes every stored registration and empties the list, so repeated calls are harmless.
		/// </summary>
		public void UnsubscribeFromAllEvents()
		{
			MobileLogger.Instance.LogInfo($"{nameof(SignalRCommunicator)} at {nameof(UnsubscribeFromAllEvents)}: Event count={_events.Count}");
			foreach (var signalREvent in _events)
			{
				signalREvent.Dispose();
			}

			_events.Clear();
			_technicalChatSubscribed = false;
		}

		/// <summary>
		/// True means the call was sent and completed, not a result from the server. Exceptions
		/// from InvokeCoreAsync reach the caller; when not connected, nothing is sent and the
		/// result is false.
		/// </summary>
		public async Task<bool> Send(string functionName, params object[] args)
		{
			if (IsConnected)
			{
				MobileLogger.Instance.LogInfo(
					$"{nameof(SignalRCommunicator)} at {nameof(Send)}: Calling SignalR {nameof(functionName)}={functionName} with {nameof(args)}={args.ToDebugString()}");
				await _hubConnection.InvokeCoreAsync(functionName, args);
				return true;
			}

			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(Send)}: {nameof(functionName)}={functionName} call not invoked because SignalR is not connected.");
			return false;
		}

		/// <summary>
		/// When not connected it returns default(T), e.g. false for bool or null for reference
		/// types, which callers cannot tell apart from a real server result of the same value.
		/// </summary>
		private async Task<T> SendAsync<T>(string functionName, bool isLoggingEnabled, params object[] args)
		{
			if (IsConnected)
			{
				if (isLoggingEnabled)
				{
					MobileLogger.Instance.LogInfo(
						$"{nameof(SignalRCommunicator)} at {nameof(Send)}: Calling SignalR {nameof(functionName)}={functionName} with {nameof(args)}={args.ToDebugString()}");
				}

				var result = await _hubConnection.InvokeCoreAsync<T>(functionName, args);
				if (isLoggingEnabled)
				{
					MobileLogger.Instance.LogInfo(
						$"{nameof(SignalRCommunicator)} at {nameof(SendAsync)}: Calling SignalR {nameof(functionName)}={functionName} result={result.ToDebugString()}");
				}

				return result;
			}

			if (isLoggingEnabled)
			{
				MobileLogger.Instance.LogInfo(
					$"{nameof(SignalRCommunicator)} at {nameof(Send)}: {nameof(functionName)}={functionName} call not invoked because SignalR is not connected.");
			}

			return default(T);
		}

		public Task<T> SendAsync<T>(string functionName, params object[] args) => SendAsync<T>(functionName, true, args);

		/// <summary>
		/// Invokes the provided function on the connected SignalR service. Logging is not enabled.
		/// </summary>
		/// <typeparam name="T">Type of the return value of the invoked function.</typeparam>
		/// <param name="functionName">Name of the function to invoked.</param>
		/// <param name="args">Parameters of the provided function.</param>
		/// <returns>Return value of the provided function if invoke was successful, otherwise null.</returns>
		public Task<T> SendAsyncWithoutLogging<T>(string functionName, params object[] args)
			=> SendAsync<T>(functionName, false, args);

		/// <summary>
		/// False here can mean the server returned false or that nothing was sent because the link
		/// was down.
		/// </summary>
		public Task<bool> LogGpsPositionAsync(double latitude, double longitude, long driverId, DateTime senderTimestamp, DriverLiveState driverLiveState) =>
			SendAsync<bool>("LogGpsPosition", latitude, longitude, driverId, senderTimestamp, driverLiveState);
		
		
		/// <summary>
		/// With the link Connected, the last minute's counts pick the rating: 0 disconnects and 1
		/// reconnect give Good; 2 disconnects and 4 reconnects give Fair; 3 disconnects or 6
		/// reconnects give Poor. Any other state is Disconnected at once.
		/// </summary>
		private void EvaluateConnectionQuality(HubConnectionState connectionState)
		{
			try
			{
				if (!(connectionState == HubConnectionState.Connected))
				{
					// No timer is started here, so a later re-evaluation chain stops once it sees
					// a non-Connected state.
					ConnectionQuality = CommonMobileEnumValues.ConnectionQuality.Disconnected;
					ConnectionQualityChanged?.Invoke(this, ConnectionQuality);
					return;
				}

				var reconnects = _reconnectTimes.Count(x => x >= DateTime.Now.AddMinutes(-1));
				var disconnects = _disconnectTimes.Count(x => x >= DateTime.Now.AddMinutes(-1));
				if (disconnects == 0 && reconnects <= 1)
				{
					ConnectionQuality = CommonMobileEnumValues.ConnectionQuality.Good;
				}
				else if (disconnects <= 2 && reconnects <= 5)
				{
					ConnectionQuality = CommonMobileEnumValues.ConnectionQuality.Fair;
				}
				else
				{
					ConnectionQuality = CommonMobileEnumValues.ConnectionQuality.Poor;
				}
				
				// Re-evaluate after 1 minute to keep subscribers in sync.
				if (ConnectionQualityChanged != null)
				{
					ConnectionQualityChanged?.Invoke(this, ConnectionQuality);
					// Re-rates with the live state after a minute, so the rating improves as old
					// timestamps leave the window. Each Connected evaluation with subscribers
					// starts its own chain, and the try block catches errors raised inside the
					// chain.
					Task.Delay(TimeSpan.FromMinutes(1)).ContinueWith(t => EvaluateConnectionQuality(ConnectionState));
				}
			}
			catch (Exception e)
			{
				MobileLogger.Instance.LogException(e, "SignalRCommunicator at EvaluateConnectionQuality: exception at evaluating connection quality.");
			}
		}


		/// <summary>
		/// Target of the handler registered in SubscribeToTechnicalChatEvents; it logs, then raises
		/// the public event only if it has subscribers.
		/// </summary>
		private void FireTechnicalChatAdminPresenceChanged(bool isPresent)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(FireTechnicalChatAdminPresenceChanged)}: Firing event: {nameof(isPresent)}={isPresent}");
			TechnicalChatAdminPresenceChanged?.Invoke(isPresent);
		}

		/// <summary>
		/// Passes the hub arguments through unchanged; the message text is also written to the log.
		/// </summary>
		private void FireTechnicalChatMessageSentToDriver(long? messageId, string message, DateTime sentTime)
		{
			MobileLogger.Instance.LogInfo(
				$"{nameof(SignalRCommunicator)} at {nameof(FireTechnicalChatMessageSentToDriver)}: Firing event: {nameof(messageId)}={messageId}, {nameof(message)}={message}, {nameof(sentTime)}={sentTime}");
			TechnicalChatMessageSentToDriver?.Invoke(messageId, message, sentTime);
		}
	}
}
