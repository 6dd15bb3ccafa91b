using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Factory
{

	/// <summary>
	/// Poll class loops continously, executes a task (<see cref="PollFactoryTask"/>) after the thershold time has elapsed.
	/// </summary>
	/// <remarks>Dependencies: <br/>
	///	<see cref="ApplicationLifeCycleManager"/> <br/>
	///	<see cref="ConnectionManager"/> </remarks>
	public static class PollFactory
	{
		/// <summary>
		/// Main executing object lock.
		/// </summary>
		static object _mainExecutionLock = new object();

		/// <summary>
		/// Contains the reference for the currently executed MainExecute task.
		/// </summary>
		static Task _mainExecuteTask = null;

		/// <summary>
		/// Indicates whether a MainExecute loop is currently alive.
		/// </summary>
		static bool _mainExecuteRunning = false;

		/// <summary>
		/// Contains the pollTask.
		/// </summary>
		static ConcurrentDictionary<Guid, PollFactoryTask> _pollTaskList = null;

		/// <summary>
		/// Controlls whether the execution can be done.
		/// </summary>
		static bool _executionEnabled = false;

		/// <summary>
		/// Indicates whether the factory has been initalized.
		/// </summary>
		public static bool Initalized { get; private set; }

		/// <summary>
		/// Initializes the poll factory
		/// </summary>
		public static void Initalize()
		{
			try
			{
				// A second call throws, which the catch below logs, so it never reaches the caller
				// and Initalized stays true.
				if (Initalized)
					throw new InvalidOperationException("Already initalized");

				MobileLogger.Instance.LogInfo("PollFactory at Initalize: Initalization started");


				// The list is built before the loop starts because MainExecute reads it on every
				// pass and would fail on a null list.
				_pollTaskList = new ConcurrentDictionary<Guid, PollFactoryTask>();

				// Subscribing before the start lets a background or offline event stop the loop;
				// the events are never unsubscribed.
				SubscribeToControlEvents();
				StartMainExecute();

				// This is set only after the loop has started. If a step above throws, the flag
				// stays false and Initalize can be called again.
				Initalized = true;

				MobileLogger.Instance.LogInfo("PollFactory at Initalize: Initalization sucessed");
			}
			catch (Exception ex)
			{
				MobileLogger.Instance.LogException(ex, "PollFactory at Initalize: Initalization failed, exception occured");
			}

		}

		/// <summary>
		/// Subscribes to control's events
		/// </summary>
		private static void SubscribeToControlEvents()
		{
			ApplicationLifeCycleManager.ApplicationResumed += ApplicationLifeCycleManager_ApplicationResumed;
			ApplicationLifeCycleManager.ApplicationSentToBackground += ApplicationLifeCycleManager_ApplicationSentToBackground;


			ConnectionManager conMgr = Resolver.Resolve<ConnectionManager>();
			conMgr.InternetAccessEnabled += ConnectionMgr_InternetAccessEnabled;
			conMgr.InternetAccessDisabled += ConnectionMgr_InternetAccessDisabled;
		}

		/// <summary>
		/// Stops execution
		/// </summary>
		private static void ConnectionMgr_InternetAccessDisabled()
		{
			StopMainExecute();
		}

		/// <summary>
		/// Starts execution
		/// </summary>
		private static void ConnectionMgr_InternetAccessEnabled()
		{
			StartMainExecute();
		}


		/// <summary>
		/// 	Stops execution
		/// </summary>
		private static void ApplicationLifeCycleManager_ApplicationSentToBackground()
		{
			StopMainExecute();
		}

		/// <summary>
		/// Starts execution
		/// </summary>
		private static void ApplicationLifeCycleManager_ApplicationResumed()
		{
			StartMainExecute();
		}


		/// <summary>
		/// Stops main execution
		/// </summary>
		private static void StopMainExecute()
		{
			// This only clears the flag. The running loop sees it at its next task check and
			// returns, so a task already started still finishes.
			lock (_mainExecutionLock)
			{
				_executionEnabled = false;
			}
		}

		/// <summary>
		/// Starts main execution
		/// </summary>
		private static void StartMainExecute()
		{
			try
			{
				lock (_mainExecutionLock)
				{
					// A new loop starts only when none exists or the previous one has completed,
					// so repeated resume or online events never run two loops at once.
					_executionEnabled = true;
					if (!_mainExecuteRunning)
					{
						// MainExecute is async void, so the task returned here completes at the
						// first await and not when the loop ends. The running flag tracks the
						// loop itself and is cleared by the loop when it exits.
						_mainExecuteTask = Task.Factory.StartNew(MainExecute);
						_mainExecuteRunning = true;
					}
				}
			}
			catch (Exception ex)
			{
				MobileLogger.Instance.LogException(ex, "PollFactory at StartMainExecute: Initalization failed, exception occured");
			}
		}

		/// <summary>
		/// The main executing logic
		/// </summary>
		private static async void MainExecute()
		{
			try
			{
				while (true)
				{

					// A snapshot is taken so tasks can be added or removed while this pass runs
					// without breaking the iteration.
					var array = _pollTaskList.ToArray();
					for (int i = 0; i < array.Length; i++)
					{
						var currentPollTaskKV = array[i];

						#region Check whether appropriate

						// The flag is checked only once per task, so an empty list keeps the loop
						// alive even after a stop request.
						lock (_mainExecutionLock)
						{
							if (_executionEnabled == false)
							{
								_mainExecuteRunning = false;
								MobileLogger.Instance.LogInfo($"PollFactory at MainExecute: Polling factory MainExecute stop requested");
								return;
							}
						}

						var task = currentPollTaskKV.Value;
						if (task == null)
						{
							MobileLogger.Instance.LogInfo($"PollFactory at MainExecute: Task with id: '{currentPollTaskKV.Key}''s PollFactoryTask was null, removing it from tasks");
							RemovePollTask(currentPollTaskKV.Key);
							continue;
						}


						if (task.CallBackAction == null)
						{
							MobileLogger.Instance.LogInfo($"PollFactory at MainExecute: Task with id: '{currentPollTaskKV.Key}''s CallBackAction was null, removing it from tasks");
							RemovePollTask(currentPollTaskKV.Key);
							continue;
						}

						if (task.ExecutingAction == null)
						{
							MobileLogger.Instance.LogInfo($"PollFactory at MainExecute: Task with id: '{currentPollTaskKV.Key}''s ExecutingAction was null, removing it from tasks");
							RemovePollTask(currentPollTaskKV.Key);
							continue;
						}

						// Tasks built by CreatePollFactoryTask always have at least 100 ms, so
						// this removes only tasks that were built by hand.
						if (task.PollingThresholdInMilisec < 1)
						{
							MobileLogger.Instance.LogInfo($"PollFactory at MainExecute: Task with id: '{currentPollTaskKV.Key}''s PollingThresholdInMilisec was smaller than 1, removing it from tasks");
							RemovePollTask(currentPollTaskKV.Key);
							continue;
						}


						// A task is never started again while its previous run is still going, so
						// its runs never overlap.
						if (task.IsRunning == true)
							continue;


						// With LastInvoked set to DateTime.MinValue, a new task runs on the first
						// pass. After that, a 1000 ms threshold runs it about once a second,
						// rounded up to the 200 ms delay.
						if (DateTime.Now <= task.LastInvoked.AddMilliseconds(task.PollingThresholdInMilisec))
							continue;
						#endregion


						task.IsRunning = true;
						// The returned task is not awaited. ExecuteCustomLogic catches its own
						// exceptions, and IsRunning guards against a second run.
						Task.Factory.StartNew(() => ExecuteCustomLogic(task, currentPollTaskKV.Key));
					}


					await Task.Delay(200);
				}
			}
			catch (Exception ex)
			{
				lock (_mainExecutionLock)
				{
					_mainExecuteRunning = false;
				}
				MobileLogger.Instance.LogException(ex, "PollFactory at MainExecute: Main executing failed, exception occured");
			}

		}

		/// <summary>
		/// This method calls the custom logic and executes it in a try-catch block.
		/// </summary>
		/// <param name="pollTask"></param>
		/// <param name="pollTaskId"></param>
		private static async Task ExecuteCustomLogic(PollFactoryTask pollTask, Guid pollTaskId)
		{

			try
			{
				MobileLogger.Instance.LogInfo($"PollFactory at ExecuteCustomLogic: {nameof(pollTaskId)}={pollTaskId} execution started by " +
										$"ThreadId={Thread.CurrentThread.ManagedThreadId}");

				IPollFactoryResult result = null;
				// The timestamp is taken before the action runs, so the interval is measured from
				// start to start and not from the end of the run.
				pollTask.LastInvoked = DateTime.Now;
				result = await pollTask.ExecutingAction.Invoke(pollTask.ExecutingActionParameters);
				await pollTask.CallBackAction.Invoke(result);
			}

			catch (PollCancelledException pex)
			{
				MobileLogger.Instance.LogException(pex, "PollFactory at ExecuteCustomLogic: Poll task cancelled.");
				// A cancelled task is removed for good and its exception callback is not called.
				RemovePollTask(pollTaskId);
			}
			catch (Exception ex)
			{
				// Execute exception callback action if NOT null
				MobileLogger.Instance.LogException(ex, "PollFactory at ExecuteCustomLogic: Exception occured on executing polling logic. Invoking exception callback action");
				try
				{
					pollTask.ExceptionCallbackAction?.Invoke();
				}
				catch (Exception inntex)
				{
					MobileLogger.Instance.LogException(inntex, "PollFactory at ExecuteCustomLogic: Could not invoke exception callback action");
				}
			}
			finally
			{
				// IsRunning is reset after every run, so the task is polled again on later passes.
				pollTask.IsRunning = false;
			}
		}

		/// <summary>
		/// Creates a new <see cref="PollFactoryTask"/> instance.
		/// </summary>
		/// <returns><see cref="PollFactoryTask"/> class instance.</returns>
		public static PollFactoryTask CreatePollFactoryTask(int pollingThresholdInMilisec,
			ExecutingActionDelegate<IPollFactoryResult> executionAction, CallBackActionDelegate callBackAction,
			Action onExceptionCallbackAction, params object[] parameters)
		{
			// The sync callback is wrapped in Task.Run so both overloads share the async path.
			return CreatePollFactoryTask(pollingThresholdInMilisec, executionAction, (IPollFactoryResult result) => Task.Run(() => callBackAction(result)), onExceptionCallbackAction, parameters);
		}


		/// <summary>
		/// Creates a new <see cref="PollFactoryTask"/> instance.
		/// </summary>
		/// <returns><see cref="PollFactoryTask"/> class instance.</returns>
		public static PollFactoryTask CreatePollFactoryTask(int pollingThresholdInMilisec,
			ExecutingActionDelegate<IPollFactoryResult> executionAction, CallBackActionAsyncDelegate callBackAction,
			Action onExceptionCallbackAction, params object[] parameters)
		{
			if (executionAction == null)
				throw new ArgumentNullException(nameof(executionAction), "Must contain value");

			if (callBackAction == null)
				throw new ArgumentNullException(nameof(callBackAction), "Must contain value");

			// The real lower limit is 100 ms, not the 1 named in the message.
			if (pollingThresholdInMilisec < 100)
				throw new ArgumentException("Must be higher than 1", nameof(pollingThresholdInMilisec));


			return new PollFactoryTask()
			{
				CallBackAction = callBackAction,
				ExceptionCallbackAction = onExceptionCallbackAction,
				ExecutingAction = executionAction,
				LastInvoked = DateTime.MinValue,
				PollingThresholdInMilisec = pollingThresholdInMilisec,
				ExecutingActionParameters = parameters
			};
		}

		/// <summary>
		/// Inserts a new poll task into the pollTaskList.
		/// </summary>
		/// <param name="input">Task to be polled.</param>
		/// <exception cref="ArgumentNullException"></exception>
		/// <returns>New task's unique guid.</returns>
		public static Guid AddPollTask(PollFactoryTask input)
		{
			var guid = Guid.NewGuid();

			if (input == null)
				throw new ArgumentNullException(nameof(input));

			// A fresh Guid makes a collision practically impossible, so a failed add is only
			// logged.
			if (_pollTaskList.TryAdd(guid, input) == false)
			{
				MobileLogger.Instance.LogError($"PollFactory at AddPollTask: The task has not added to the PollTaskList. Maybe the same guid has been already added: {guid}");
			}

			return guid;
		}

		/// <summary>
		/// Removes <see cref="PollFactoryTask"/> from the task list.
		/// </summary>
		public static void RemovePollTask(Guid identifier)
		{
			try
			{
				// A missing id is only logged, so removing the same task twice does no harm.
				if (!_pollTaskList.TryRemove(identifier, out var removedTask))
				{
					MobileLogger.Instance.LogError($"PollFactory at RemovePollTask: The task has not removed from the PollTaskList. Maybe does not existed: {identifier}");
				}
			}
			catch (Exception ex)
			{
				MobileLogger.Instance.LogException(ex, $"PollFactory at RemovePollTask: Could not remove polling task with identifier: {identifier}");
			}
		}
	}
}
