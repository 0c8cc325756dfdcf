/*
 * Limits outgoing mail to a cap of 50 when the application's pro flag is set and 20 otherwise,
 * counted over a rolling 24-hour window of send times kept in memory. Check takes the lock, drops
 * expired times with Prune, and builds a CheckOutcome through BuildOutcomeNoLock without recording
 * anything. RecordSendUnchecked adds the current time under the same lock, then bumps the registry
 * counters in EmailSentTracker. Today pairs the registry's calendar-day count with the cap, so it
 * can differ from the queue, which starts empty in each process. The Step methods each do one
 * stage of a lock, check, record and release sequence on shared ref arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
	public static partial class EmailRateLimiter
	{
		/// <summary>
		/// The one monitor guarding _sendTimes: Check and RecordSendUnchecked take it, and Prune
		/// and BuildOutcomeNoLock expect the caller to already hold it.
		/// </summary>
		private static readonly object _lock;

		/// <summary>
		/// Send times in the order they were enqueued, oldest at the head; Prune relies on that
		/// order to stop at the first time still inside the window.
		/// </summary>
		private static readonly Queue<DateTime> _sendTimes;

		private static IntPtr[] _isProPointers;

		private static IntPtr[] _limitPointers;

		private static (int, int) _countPair;

		private static IntPtr[] _pointerTable1;

		private static IntPtr[] _pointerTable2;

		private static IntPtr[] _pointerTable3;

		private static IntPtr[] _pointerTable4;

		private static DateTime _timestamp;

		private static TimeSpan _interval;

		private static IntPtr[] _pointerTable5;

		private static DateTime _lastTimestamp;

		private static IntPtr[] _pointerTable6;

		private static IntPtr[] _startupPointers;

		private static void InvokePrune()
		{
			Prune();
		}

		/// <summary>
		/// Sets leave state 15 and resume state 6 and returns false, the same pair StepRecordSent
		/// sets, but without touching the registry counters.
		/// </summary>
		private static bool StepLeaveToRecord(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			leaveState = 15;
			resumeState = 6;
			bool result = default(bool);
			return result;
		}

		private static int GetQueueCount(Queue<DateTime> queue)
		{
			int count = queue.Count;
			return count;
		}

		private static void InvokePrune2()
		{
			Prune();
		}

		private static void ExitMonitor(object lockObject)
		{
			Monitor.Exit(lockObject);
		}

		private static object GetLock()
		{
			return _lock;
		}

		private static object CreatePair(int first, int second)
		{
			ValueTuple<int, int> valueTuple = new ValueTuple<int, int>(first, second);
			return valueTuple;
		}

		private static Queue<DateTime> GetSendTimes()
		{
			return _sendTimes;
		}

		/// <summary>
		/// Copies _lock into lockObject and clears lockTaken before any Enter, then moves to state
		/// 1; Monitor.Enter(object, ref bool) requires lockTaken to start false.
		/// </summary>
		private static bool StepAcquireLockObject(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			object lock2;
			object lock3 = (lock2 = _lock);
			lockObject = lock2;
			bool flag = default(bool);
			lockTaken = flag;
			state = 1;
			bool result = default(bool);
			return result;
		}

		/// <summary>
		/// Marks the send as not allowed and leaves through state 15 with resume state 10, the same
		/// exit pair StepAllow uses.
		/// </summary>
		private static bool StepDeny(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			bool flag;
			bool flag2 = (flag = false);
			allowed = flag;
			leaveState = 15;
			resumeState = 10;
			bool result = default(bool);
			return result;
		}

		private static unsafe void InitIsProPointers()
		{
			_isProPointers = new IntPtr[1]
			{
			new IntPtr((delegate*<bool>)(&IsUserPro))
			};
		}

		private static CheckOutcome BuildOutcome(bool justSent)
		{
			CheckOutcome result = BuildOutcomeNoLock(justSent);
			return result;
		}

		private static void EnterMonitor(object lockObject, ref bool lockTaken)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}

		/// <summary>
		/// Appends the current local time and moves to state 4; the caller must hold the lock here
		/// because Queue&lt;T&gt; is not thread-safe.
		/// </summary>
		private static bool StepEnqueueNow(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			_sendTimes.Enqueue(DateTime.Now);
			state = 4;
			bool result = default(bool);
			return result;
		}

		/// <summary>
		/// Releases lockObject and sets leave state 14; Monitor.Exit throws
		/// SynchronizationLockException if the calling thread does not own the monitor.
		/// </summary>
		private static bool StepReleaseLock(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			Monitor.Exit(lockObject);
			leaveState = 14;
			bool result = default(bool);
			return result;
		}

		private static void EnterMonitor2(object lockObject, ref bool lockTaken)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}

		private static int MaxOf(int left, int right)
		{
			int result = Math.Max(left, right);
			return result;
		}

		private static bool IsUserPro()
		{
			return staticClassApplication.isUserPro;
		}

		/// <summary>
		/// Enters the lock, prunes and builds an outcome that records nothing, then picks the next
		/// state from it: BLOCKED gives (1 - 1) * -1 + 2 = 2, any other result gives (0 - 1) * -1 +
		/// 2 = 3.
		/// </summary>
		private static bool StepCheckBlocked(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			Monitor.Enter(lockObject, ref lockTaken);
			Prune();
			outcome = BuildOutcomeNoLock(false);
			int num = (((outcome.Result == CheckResult.BLOCKED) ? 1 : 0) - 1) * -1 * 1 + 2;
			state = num;
			bool result = default(bool);
			return result;
		}

		private static object GetLock2()
		{
			return _lock;
		}

		private static unsafe void InitLimitPointers()
		{
			_limitPointers = new IntPtr[2]
			{
			new IntPtr((delegate*<int>)(&GetMaxPerDay2)),
			new IntPtr((delegate*<int, int, int>)(&MaxOf))
			};
		}

		/// <summary>
		/// Bumps the persistent counters through EmailSentTracker, then sets leave state 15 with
		/// resume state 6.
		/// </summary>
		private static bool StepRecordSent(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			EmailSentTracker.RecordOne();
			leaveState = 15;
			resumeState = 6;
			bool result = default(bool);
			return result;
		}

		/// <summary>
		/// Builds the outcome and marks the send allowed; BuildOutcomeNoLock does not read
		/// justSent, so the outcome shows the queue exactly as it stands at this step.
		/// </summary>
		private static bool StepAllow(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			outcome = BuildOutcomeNoLock(true);
			bool flag2 = (allowed = true);
			leaveState = 15;
			resumeState = 10;
			bool result = default(bool);
			return result;
		}

		private static bool StepLeave(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			leaveState = 14;
			bool result = default(bool);
			return result;
		}

		/// <summary>
		/// Maps lockTaken to the next state: true gives 0 * 1 + 8 = 8, false gives 1 * 1 + 8 = 9.
		/// </summary>
		private static bool StepCheckLockTaken(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			int num;
			
			if (lockTaken)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			int num2 = num * 1 + 8;
			state = num2;
			bool result = default(bool);
			return result;
		}

		private static void ExitMonitor2(object lockObject)
		{
			Monitor.Exit(lockObject);
		}

		private static int GetMaxPerDay()
		{
			return MaxPerDay;
		}

		/// <summary>
		/// Sets leave state 11 and hands back the allowed flag; every other step here returns
		/// false.
		/// </summary>
		private static bool StepReturn(ref int state, ref int leaveState, ref int resumeState, Exception error, ref object lockObject, ref bool lockTaken, ref bool allowed, ref CheckOutcome outcome)
		{
			bool value = allowed;
			leaveState = 11;
			return value;
		}

		private static int GetMaxPerDay2()
		{
			return MaxPerDay;
		}

		private static object GetLock3()
		{
			return _lock;
		}

		private static void EnterMonitor3(object lockObject, ref bool lockTaken)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}

		private static void InvokePrune3()
		{
			Prune();
		}

		private static Queue<DateTime> GetSendTimes2()
		{
			return _sendTimes;
		}

		private static DateTime GetNow()
		{
			return DateTime.Now;
		}

		private static void Enqueue(Queue<DateTime> queue, DateTime time)
		{
			queue.Enqueue(time);
		}

		private static void RecordSent()
		{
			EmailSentTracker.RecordOne();
		}

		private static void ExitMonitor3(object lockObject)
		{
			Monitor.Exit(lockObject);
		}

		private static Queue<DateTime> GetSendTimes3()
		{
			return _sendTimes;
		}

		private static int GetQueueCount2(Queue<DateTime> queue)
		{
			int count = queue.Count;
			return count;
		}

		private static int GetMaxPerDay3()
		{
			return MaxPerDay;
		}

		private static int MaxOf2(int left, int right)
		{
			int result = Math.Max(left, right);
			return result;
		}

		private static DateTime GetNow2()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// Returns a shifted copy; target is passed by ref but is not modified.
		/// </summary>
		private static DateTime AddHours(ref DateTime target, double value)
		{
			DateTime result = target.AddHours(value);
			return result;
		}

		private static DateTime PeekOldest(Queue<DateTime> queue)
		{
			DateTime result = queue.Peek();
			return result;
		}

		private static DateTime GetNow3()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// Negative when right is later than left.
		/// </summary>
		private static TimeSpan Subtract(DateTime left, DateTime right)
		{
			TimeSpan result = left - right;
			return result;
		}

		private static double GetTotalMinutes(ref TimeSpan span)
		{
			double totalMinutes = span.TotalMinutes;
			return totalMinutes;
		}

		private static double Ceiling(double val)
		{
			double result = Math.Ceiling(val);
			return result;
		}

		private static double MaxOfDouble(double a, double b)
		{
			double result = Math.Max(a, b);
			return result;
		}

		private static CheckOutcome NewOutcome()
		{
			CheckOutcome result = new CheckOutcome();
			return result;
		}

		private static void SetResult(CheckOutcome outcome, CheckResult value)
		{
			outcome.Result = value;
		}

		private static void SetSentInLastHour(CheckOutcome outcome, int value)
		{
			outcome.SentInLastHour = value;
		}

		private static void SetRemaining(CheckOutcome outcome, int value)
		{
			outcome.Remaining = value;
		}

		/// <summary>
		/// Wraps the time as a nullable in a one-element array returned as object.
		/// </summary>
		private static object WrapNextAvailable(DateTime time)
		{
			DateTime? obj = time;
			return new DateTime?[1]
			{
			obj
			};
		}

		private static void SetNextAvailableAt(CheckOutcome outcome, DateTime? value)
		{
			outcome.NextAvailableAt = value;
		}

		private static int GetMaxPerDay4()
		{
			return MaxPerDay;
		}

		/// <summary>
		/// Resolves key through L.Get, passing args to fill the text's placeholders.
		/// </summary>
		private static string Localize(string key, object[] args)
		{
			string result = L.Get(key, args);
			return result;
		}

		private static void SetUserMessage(CheckOutcome outcome, string value)
		{
			outcome.UserMessage = value;
		}

		private static int GetWarnAt()
		{
			return WarnAt;
		}

		private static void SetResult2(CheckOutcome outcome, CheckResult value)
		{
			outcome.Result = value;
		}

		private static void SetSentInLastHour2(CheckOutcome outcome, int value)
		{
			outcome.SentInLastHour = value;
		}

		private static void SetRemaining2(CheckOutcome outcome, int value)
		{
			outcome.Remaining = value;
		}

		private static void SetUserMessage2(CheckOutcome outcome, string value)
		{
			outcome.UserMessage = value;
		}

		private static DateTime GetNow4()
		{
			return DateTime.Now;
		}

		private static DateTime AddHours2(ref DateTime target, double value)
		{
			DateTime result = target.AddHours(value);
			return result;
		}

		private static Queue<DateTime> GetSendTimes4()
		{
			return _sendTimes;
		}

		private static DateTime DequeueOldest(Queue<DateTime> queue)
		{
			DateTime result = queue.Dequeue();
			return result;
		}

		private static int GetQueueCount3(Queue<DateTime> queue)
		{
			int count = queue.Count;
			return count;
		}

		private static DateTime PeekOldest2(Queue<DateTime> queue)
		{
			DateTime result = queue.Peek();
			return result;
		}

		private static bool IsBefore(DateTime left, DateTime right)
		{
			bool result = left < right;
			return result;
		}

		private static void RunInitStep1()
		{
			NOTIFTYPECONVERTEDgetInformationalVersion();
		}

		private static void RunInitStep2()
		{
			CreatorGroupServerSidILogicalThreadAffinative();
		}

		private static void RunInitStep3()
		{
			getIsGenericTypeDefinitionAccountSchemaAdminsSid();
		}

		private static void RunInitStep4()
		{
			RunModuleConstructorCheck();
		}

		private static void RunInitStep5()
		{
			TimeSpanTokenizerTYPEFLAGFLICENSED();
		}

		private static void RunInitLimitPointers()
		{
			InitLimitPointers();
		}

		private static void RunInitIsProPointers()
		{
			InitIsProPointers();
		}

		private static object CreateLock()
		{
			return new object();
		}

		private static Queue<DateTime> CreateSendTimes()
		{
			return new Queue<DateTime>();
		}

		/// <summary>
		/// Nine function pointers in a fixed order: the five startup hooks, the two table
		/// initializers, then the lock and queue factories.
		/// </summary>
		private static unsafe void InitStartupPointers()
		{
			_startupPointers = new IntPtr[9]
			{
			new IntPtr((delegate*<void>)(&RunInitStep1)),
			new IntPtr((delegate*<void>)(&RunInitStep2)),
			new IntPtr((delegate*<void>)(&RunInitStep3)),
			new IntPtr((delegate*<void>)(&RunInitStep4)),
			new IntPtr((delegate*<void>)(&RunInitStep5)),
			new IntPtr((delegate*<void>)(&RunInitLimitPointers)),
			new IntPtr((delegate*<void>)(&RunInitIsProPointers)),
			new IntPtr((delegate*<object>)(&CreateLock)),
			new IntPtr((delegate*<Queue<DateTime>>)(&CreateSendTimes))
			};
		}

		/// <summary>
		/// BLOCKED is the only result that makes the send check report not allowed.
		/// </summary>
		// The cap on mails this PC sends in a rolling day; the last WarnAt sends are reported as near the limit.
		private static int MaxPerDay => IsUserPro() ? 50 : 20;

		/// <summary>
		/// Remaining count at or below which an allowed result becomes OK_NEAR_LIMIT; with a cap of
		/// 20 that starts once 17 sends are in the window, leaving 3.
		/// </summary>
		private const int WarnAt = 3;

		/// <summary>
		/// Prune drops times older than now minus this span, and a blocked outcome adds it to the
		/// oldest time to find when a slot frees up.
		/// </summary>
		private static readonly TimeSpan Window = TimeSpan.FromHours(24);

		/// <summary>
		/// Creates the lock and queue before any other member of the class can reach them.
		/// </summary>
		static EmailRateLimiter()
		{
			_lock = CreateLock();
			_sendTimes = CreateSendTimes();
		}

		/// <summary>Whether one more mail may go out now; records nothing.</summary>
		public static CheckOutcome Check()
		{
			// Pruning before counting keeps sends older than 24 hours from counting against the
			// cap.
			lock (GetLock())
			{
				InvokePrune();
				return BuildOutcomeNoLock(false);
			}
		}

		/// <summary>Counts a mail that was sent (the caller checked the cap before sending).</summary>
		public static void RecordSendUnchecked()
		{
			// Only the enqueue runs under the lock; the registry update in RecordSent runs after
			// release. Nothing here prunes or checks the cap, so an enqueue past the cap keeps
			// later checks BLOCKED until enough times age out.
			lock (GetLock())
			{
				Enqueue(GetSendTimes(), GetNow());
			}
			RecordSent();
		}

		/// <summary>Mails sent today and the daily cap.</summary>
		public static (int, int) Today() => (EmailSentTracker.SentToday(), GetMaxPerDay());

		/// <summary>Drops the send times that have left the rolling window.</summary>
		private static void Prune()
		{
			// With now at 12:00 the cutoff is 12:00 the previous day; a time exactly at the cutoff
			// is not before it and stays.
			DateTime now = GetNow4();
			DateTime cutoff = AddHours2(ref now, -Window.TotalHours);
			Queue<DateTime> queue = GetSendTimes4();
			// Stops at the first time inside the window, since every time behind it is newer.
			while (GetQueueCount3(queue) > 0 && IsBefore(PeekOldest2(queue), cutoff))
				DequeueOldest(queue);
		}

		/// <summary>
		/// Must run with the lock held and after Prune; both public callers take the lock, prune,
		/// and then call it.
		/// </summary>
		private static CheckOutcome BuildOutcomeNoLock(bool justSent)
		{
			Queue<DateTime> queue = GetSendTimes3();
			int sent = GetQueueCount2(queue);
			int max = GetMaxPerDay3();
			// Clamped at 0 because the queue can exceed the cap, for example after
			// RecordSendUnchecked or when the cap falls from 50 to 20 as the pro flag clears.
			int remaining = MaxOf2(0, max - sent);
			CheckOutcome outcome = NewOutcome();
			// Reaching this branch means sent is at least 20, so the queue is not empty and Peek
			// cannot throw.
			if (sent >= max)
			{
				DateTime oldest = PeekOldest(queue);
				DateTime next = AddHours(ref oldest, Window.TotalHours);
				TimeSpan wait = Subtract(next, GetNow3());
				// A wait of 29 minutes 40 seconds rounds up to 30; a wait of zero or less becomes
				// 1, so the message never shows 0 minutes.
				double minutes = MaxOfDouble(1, Ceiling(GetTotalMinutes(ref wait)));
				SetResult(outcome, CheckResult.BLOCKED);
				SetSentInLastHour(outcome, sent);
				SetRemaining(outcome, 0);
				SetNextAvailableAt(outcome, next);
				// The blocked text receives the cap and the whole minutes to wait, in that order.
				SetUserMessage(outcome, Localize("EmailLimit_Blocked", new object[] { GetMaxPerDay4(), (int)minutes }));
				return outcome;
			}
			// With a cap of 20 and 18 sends, remaining is 2, which is at most 3, so the result is
			// OK_NEAR_LIMIT and the message carries 2.
			bool near = remaining <= GetWarnAt();
			SetResult2(outcome, near ? CheckResult.OK_NEAR_LIMIT : CheckResult.OK);
			SetSentInLastHour2(outcome, sent);
			SetRemaining2(outcome, remaining);
			// Plain OK results carry an empty message rather than null.
			SetUserMessage2(outcome, near ? Localize("EmailLimit_NearLimit", new object[] { remaining }) : string.Empty);
			return outcome;
		}

		// Startup hooks the obfuscator named in the startup table; there is nothing for them to do here.
		private static void NOTIFTYPECONVERTEDgetInformationalVersion() { }

		private static void CreatorGroupServerSidILogicalThreadAffinative() { }

		private static void getIsGenericTypeDefinitionAccountSchemaAdminsSid() { }

		private static void RunModuleConstructorCheck() { }

		private static void TimeSpanTokenizerTYPEFLAGFLICENSED() { }

		/// <summary>
		/// BLOCKED is the only value for which BuildOutcomeNoLock sets NextAvailableAt.
		/// </summary>
		public enum CheckResult
		{
			OK,
			OK_NEAR_LIMIT,
			BLOCKED
		}

		public sealed partial class CheckOutcome
		{
			private readonly CheckResult _result;

			private readonly int _sentInLastHour;

			private readonly int _remaining;

			private readonly DateTime? _nextAvailableAt;

			private readonly string _userMessage;

			private static IntPtr[] _resultGetters;

			private static IntPtr[] _sentInLastHourGetters;

			private static IntPtr[] _remainingGetters;

			private static IntPtr[] _nextAvailableAtGetters;

			private static IntPtr[] _userMessageGetters;

			private static IntPtr[] _helperPointers;

			/// <summary>
			/// Fills each one-entry table with a function pointer to its matching static helper,
			/// the helper table first.
			/// </summary>
			static unsafe CheckOutcome()
			{
				InitHelperPointers();
				InitUserMessageGetters();
				InitNextAvailableAtGetters();
				InitRemainingGetters();
				InitSentInLastHourGetters();
				InitResultGetters();
			}

			private static CheckResult GetResult(CheckOutcome outcome)
			{
				CheckResult result = outcome._result;
				return result;
			}

			private static unsafe void InitResultGetters()
			{
				_resultGetters = new IntPtr[1]
				{
				new IntPtr((delegate*<CheckOutcome, CheckResult>)(&GetResult))
				};
			}

			private static int GetSentInLastHour(CheckOutcome outcome)
			{
				int sentInLastHour = outcome._sentInLastHour;
				return sentInLastHour;
			}

			private static unsafe void InitSentInLastHourGetters()
			{
				_sentInLastHourGetters = new IntPtr[1]
				{
				new IntPtr((delegate*<CheckOutcome, int>)(&GetSentInLastHour))
				};
			}

			private static int GetRemaining(CheckOutcome outcome)
			{
				int remaining = outcome._remaining;
				return remaining;
			}

			private static unsafe void InitRemainingGetters()
			{
				_remainingGetters = new IntPtr[1]
				{
				new IntPtr((delegate*<CheckOutcome, int>)(&GetRemaining))
				};
			}

			private static DateTime? GetNextAvailableAt(CheckOutcome outcome)
			{
				DateTime? nextAvailableAt = outcome._nextAvailableAt;
				return nextAvailableAt;
			}

			private static unsafe void InitNextAvailableAtGetters()
			{
				_nextAvailableAtGetters = new IntPtr[1]
				{
				new IntPtr((delegate*<CheckOutcome, DateTime?>)(&GetNextAvailableAt))
				};
			}

			private static string GetUserMessage(CheckOutcome outcome)
			{
				string userMessage = outcome._userMessage;
				return userMessage;
			}

			private static unsafe void InitUserMessageGetters()
			{
				_userMessageGetters = new IntPtr[1]
				{
				new IntPtr((delegate*<CheckOutcome, string>)(&GetUserMessage))
				};
			}

			public CheckResult Result { get; set; }

			/// <summary>
			/// Set from the count of sends in the 24-hour window.
			/// </summary>
			public int SentInLastHour { get; set; }

			/// <summary>
			/// 0 when blocked; otherwise the cap minus the window count, never below 0.
			/// </summary>
			public int Remaining { get; set; }

			/// <summary>
			/// Set only for BLOCKED, to the oldest send time plus 24 hours; null otherwise.
			/// </summary>
			public DateTime? NextAvailableAt { get; set; }

			/// <summary>
			/// Starts as an empty string, so a fresh outcome never carries a null message.
			/// </summary>
			public string UserMessage { get; set; } = string.Empty;

			private static void mallSystemTimeZonesReadBinaryTrackInfo(object o) { }

			private static unsafe void InitHelperPointers()
			{
				_helperPointers = new IntPtr[1] { new IntPtr((delegate*<object, void>)(&mallSystemTimeZonesReadBinaryTrackInfo)) };
			}
		}
	}
}
