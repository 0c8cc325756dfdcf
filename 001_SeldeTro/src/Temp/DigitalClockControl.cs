/*
 * Builds static tables of function pointers, stored as nint, to tiny static wrappers, each doing
 * one Windows Forms operation on this clock control, its time label or its timer. The static
 * constructor fills one table per piece of behaviour: construction, layout setup, clock setup,
 * tick, the font, colour and format accessors, start, stop, dispose and handle creation. An
 * entry's position in its array is its only identity, so reordering or inserting entries changes
 * which wrapper sits at a given index. Wrappers that need base-class members go through instance
 * helpers, because a static method cannot use base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro.Temp
{
	public partial class DigitalClockControl : UserControl
	{
		/// <summary>
		/// A Windows Forms Timer raises Tick on the UI thread through the message loop, so its
		/// handler can touch the label directly.
		/// </summary>
		private Timer clockTimer;

		private Label timeLabel;

		/// <summary>
		/// GetTimeFormatField reads this field directly, while GetTimeFormat goes through the
		/// TimeFormat property. Either way the value reaches DateTime.ToString, where a null or
		/// empty pattern falls back to the general date/time format.
		/// </summary>
		private string timeFormat;

		private IContainer components;

		/// <summary>
		/// Each nint[] holds raw function addresses, not delegates, so the call site has no type
		/// check. A caller must cast an entry back to exactly the signature it was stored with.
		/// </summary>
		private static nint[] ConstructorCalls;

		private static nint[] InitializeComponentCalls;

		private static nint[] InitializeClockCalls;

		private static nint[] TimerTickCalls;

		/// <summary>
		/// This field is static, so one timestamp is shared by every instance of the control rather
		/// than kept per clock.
		/// </summary>
		private static DateTime UpdateTimeStamp;

		private static nint[] UpdateTimeCalls;

		private static nint[] TimeFontGetCalls;

		private static nint[] TimeFontSetCalls;

		private static nint[] TimeColorGetCalls;

		private static nint[] TimeColorSetCalls;

		private static nint[] TimeFormatGetCalls;

		private static nint[] StartCalls;

		private static nint[] StopCalls;

		private static DateTime FormattedUpdateStamp;

		private static nint[] UpdateTimeWithFormatCalls;

		private static nint[] TimeFormatSetCalls;

		private static nint[] DisposeCalls;

		private static nint[] HandleCreatedCalls;

		/// <summary>
		/// Static trampoline that lets an instance method sit in a function-pointer table; the
		/// instance arrives as the first argument.
		/// </summary>
		private static void CallInitializeComponent(DigitalClockControl a)
		{
			a.InitializeComponent();
		}

		private static void CallInitializeClock(DigitalClockControl a)
		{
			a.InitializeClock();
		}

		/// <summary>
		/// Runs once, before the first instance is created or any static member is used, so every
		/// table is filled before a constructor could read ConstructorCalls.
		/// </summary>
		static unsafe DigitalClockControl()
		{
			InitHandleCreatedCalls();
			InitDisposeCalls();
			InitTimeFormatSetCalls();
			FileSecurityStateAccessUrl();
			InitStopCalls();
			InitStartCalls();
			InitTimeFormatGetCalls();
			InitTimeColorSetCalls();
			InitTimeColorGetCalls();
			InitTimeFontSetCalls();
			InitTimeFontGetCalls();
			MiddaygetRefusedSet();
			InitTimerTickCalls();
			InitInitializeClockCalls();
			InitInitializeComponentCalls();
			InitConstructorCalls();
		}

		private static unsafe void InitConstructorCalls()
		{
			// Three steps in order: the entry typed on UserControl, then InitializeComponent, then
			// InitializeClock. The clock step's last wrapper writes timeLabel's text, and the
			// label comes from NewLabel in the component step, so the clock step must stay after
			// it.
			ConstructorCalls = new nint[3]
			{
				(nint)(delegate*<UserControl, void>)(&HighestGetSortKey),
				(nint)(delegate*<DigitalClockControl, void>)(&CallInitializeComponent),
				(nint)(delegate*<DigitalClockControl, void>)(&CallInitializeClock)
			};
		}

		private static void SuspendLayoutOf(Control a)
		{
			a.SuspendLayout();
		}

		/// <summary>
		/// Returns object, so the SizeF is boxed; a caller must unbox it to SizeF before passing it
		/// to SetAutoScaleDimensions. The same holds for NewSize and SetSize.
		/// </summary>
		private static object NewSizeF(float a, float b)
		{
			return new System.Drawing.SizeF(a, b);
		}

		private static void SetAutoScaleDimensions(ContainerControl a, System.Drawing.SizeF b)
		{
			a.AutoScaleDimensions = b;
		}

		private static void SetAutoScaleMode(ContainerControl a, AutoScaleMode b)
		{
			a.AutoScaleMode = b;
		}

		/// <summary>
		/// The three-int Color.FromArgb gives an opaque colour with alpha 255. Any component
		/// outside 0 to 255 throws ArgumentException, e.g. (0, 0, 256).
		/// </summary>
		private static System.Drawing.Color ColorFromRgb(int a, int b, int c)
		{
			return System.Drawing.Color.FromArgb(a, b, c);
		}

		private static void SetBackColor(Control a, System.Drawing.Color b)
		{
			a.BackColor = b;
		}

		private static object NewSize(int a, int b)
		{
			return new System.Drawing.Size(a, b);
		}

		private static void SetSize(Control a, System.Drawing.Size b)
		{
			a.Size = b;
		}

		private static void SetName(Control a, string b)
		{
			a.Name = b;
		}

		private static Label NewLabel()
		{
			return new Label();
		}

		private static Label GetTimeLabel(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static void SetDock(Control a, DockStyle b)
		{
			a.Dock = b;
		}

		/// <summary>
		/// The Font constructor throws ArgumentException when the size is zero, negative or
		/// infinite.
		/// </summary>
		private static System.Drawing.Font NewFont(string a, float b, System.Drawing.FontStyle c)
		{
			return new System.Drawing.Font(a, b, c);
		}

		private static void SetFont(Control a, System.Drawing.Font b)
		{
			a.Font = b;
		}

		private static System.Drawing.Color ForeColorFromRgb(int a, int b, int c)
		{
			return System.Drawing.Color.FromArgb(a, b, c);
		}

		private static void SetForeColor(Control a, System.Drawing.Color b)
		{
			a.ForeColor = b;
		}

		private static void SetTextAlign(Label a, System.Drawing.ContentAlignment b)
		{
			a.TextAlign = b;
		}

		/// <summary>
		/// Label accepts Color.Transparent as a BackColor, so the label shows the parent's
		/// background, set by SetBackColor, behind its text.
		/// </summary>
		private static System.Drawing.Color GetTransparent()
		{
			return System.Drawing.Color.Transparent;
		}

		private static void SetLabelBackColor(Control a, System.Drawing.Color b)
		{
			a.BackColor = b;
		}

		private static Control.ControlCollection GetControls(Control a)
		{
			return a.Controls;
		}

		/// <summary>
		/// Adding the label to Controls makes this control its parent, so the label is drawn inside
		/// it and disposed along with it.
		/// </summary>
		private static void AddControl(Control.ControlCollection a, Control b)
		{
			a.Add(b);
		}

		/// <summary>
		/// ResumeLayout(true) runs any layout queued since SuspendLayout; with false, pending
		/// layout waits for the next layout request.
		/// </summary>
		private static void ResumeLayoutOf(Control a, bool b)
		{
			a.ResumeLayout(b);
		}

		private static unsafe void InitInitializeComponentCalls()
		{
			// Twenty-two entries in this order: suspend layout and set autoscale size and mode.
			// Then set this control's colour, size and name; create and style the label (dock,
			// font, fore colour, alignment, transparent back colour); add it to Controls; and
			// resume layout.
			InitializeComponentCalls = new nint[22]
			{
				(nint)(delegate*<Control, void>)(&SuspendLayoutOf),
				(nint)(delegate*<float, float, object>)(&NewSizeF),
				(nint)(delegate*<ContainerControl, System.Drawing.SizeF, void>)(&SetAutoScaleDimensions),
				(nint)(delegate*<ContainerControl, AutoScaleMode, void>)(&SetAutoScaleMode),
				(nint)(delegate*<int, int, int, System.Drawing.Color>)(&ColorFromRgb),
				(nint)(delegate*<Control, System.Drawing.Color, void>)(&SetBackColor),
				(nint)(delegate*<int, int, object>)(&NewSize),
				(nint)(delegate*<Control, System.Drawing.Size, void>)(&SetSize),
				(nint)(delegate*<Control, string, void>)(&SetName),
				(nint)(delegate*<Label>)(&NewLabel),
				(nint)(delegate*<DigitalClockControl, Label>)(&GetTimeLabel),
				(nint)(delegate*<Control, DockStyle, void>)(&SetDock),
				(nint)(delegate*<string, float, System.Drawing.FontStyle, System.Drawing.Font>)(&NewFont),
				(nint)(delegate*<Control, System.Drawing.Font, void>)(&SetFont),
				(nint)(delegate*<int, int, int, System.Drawing.Color>)(&ForeColorFromRgb),
				(nint)(delegate*<Control, System.Drawing.Color, void>)(&SetForeColor),
				(nint)(delegate*<Label, System.Drawing.ContentAlignment, void>)(&SetTextAlign),
				(nint)(delegate*<System.Drawing.Color>)(&GetTransparent),
				(nint)(delegate*<Control, System.Drawing.Color, void>)(&SetLabelBackColor),
				(nint)(delegate*<Control, Control.ControlCollection>)(&GetControls),
				(nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl),
				(nint)(delegate*<Control, bool, void>)(&ResumeLayoutOf)
			};
		}

		private static Timer NewTimer()
		{
			return new Timer();
		}

		private static Timer GetClockTimerForInit(DigitalClockControl a)
		{
			return a.clockTimer;
		}

		/// <summary>
		/// Interval is in milliseconds and must be at least 1; 0 or a negative value throws
		/// ArgumentOutOfRangeException. A value of 1000 gives one Tick per second.
		/// </summary>
		private static void SetInterval(Timer a, int b)
		{
			a.Interval = b;
		}

		/// <summary>
		/// Each call adds another subscription; adding the same handler twice makes it run twice
		/// per Tick.
		/// </summary>
		private static void AddTick(Timer a, EventHandler b)
		{
			a.Tick += b;
		}

		private static void StartTimerForInit(Timer a)
		{
			a.Start();
		}

		private static void CallUpdateTimeForInit(DigitalClockControl a)
		{
			a.UpdateTime();
		}

		private static unsafe void InitInitializeClockCalls()
		{
			// Six steps: create the timer, read it back from the field, set its interval, attach
			// the tick handler and start it. The last step updates the label once, so text shows
			// before the first Tick arrives one interval later.
			InitializeClockCalls = new nint[6]
			{
				(nint)(delegate*<Timer>)(&NewTimer),
				(nint)(delegate*<DigitalClockControl, Timer>)(&GetClockTimerForInit),
				(nint)(delegate*<Timer, int, void>)(&SetInterval),
				(nint)(delegate*<Timer, EventHandler, void>)(&AddTick),
				(nint)(delegate*<Timer, void>)(&StartTimerForInit),
				(nint)(delegate*<DigitalClockControl, void>)(&CallUpdateTimeForInit)
			};
		}

		private static void CallUpdateTimeOnTick(DigitalClockControl a)
		{
			a.UpdateTime();
		}

		private static unsafe void InitTimerTickCalls()
		{
			// Each Tick ends in UpdateTime on the control passed in, so the label is rewritten
			// once per timer interval.
			TimerTickCalls = new nint[1]
			{
				(nint)(delegate*<DigitalClockControl, void>)(&CallUpdateTimeOnTick)
			};
		}

		private static Label GetTimeLabelForUpdate(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		/// <summary>
		/// DateTime.Now is local time, so the display follows the machine's time zone and
		/// daylight-saving shifts.
		/// </summary>
		private static DateTime GetNowForUpdate()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// ToString with a custom pattern such as "HH:mm:ss" turns 14:05:09 into "14:05:09".
		/// </summary>
		private static string FormatDateForUpdate(ref DateTime a, string b)
		{
			return a.ToString(b);
		}

		private static void SetTextForUpdate(Control a, string b)
		{
			a.Text = b;
		}

		private static Label GetTimeLabelForFontGet(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static System.Drawing.Font GetFont(Control a)
		{
			return a.Font;
		}

		private static unsafe void InitTimeFontGetCalls()
		{
			// Each accessor table has two steps, fetching timeLabel and then reading or writing on
			// it. As a result, the font and colour accessors act on the label, not on the control
			// itself.
			TimeFontGetCalls = new nint[2]
			{
				(nint)(delegate*<DigitalClockControl, Label>)(&GetTimeLabelForFontGet),
				(nint)(delegate*<Control, System.Drawing.Font>)(&GetFont)
			};
		}

		private static Label GetTimeLabelForFontSet(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static void SetLabelFont(Control a, System.Drawing.Font b)
		{
			a.Font = b;
		}

		private static unsafe void InitTimeFontSetCalls()
		{
			TimeFontSetCalls = new nint[2]
			{
				(nint)(delegate*<DigitalClockControl, Label>)(&GetTimeLabelForFontSet),
				(nint)(delegate*<Control, System.Drawing.Font, void>)(&SetLabelFont)
			};
		}

		private static Label GetTimeLabelForColorGet(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static System.Drawing.Color GetForeColor(Control a)
		{
			return a.ForeColor;
		}

		private static unsafe void InitTimeColorGetCalls()
		{
			TimeColorGetCalls = new nint[2]
			{
				(nint)(delegate*<DigitalClockControl, Label>)(&GetTimeLabelForColorGet),
				(nint)(delegate*<Control, System.Drawing.Color>)(&GetForeColor)
			};
		}

		private static Label GetTimeLabelForColorSet(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static void SetLabelForeColor(Control a, System.Drawing.Color b)
		{
			a.ForeColor = b;
		}

		private static unsafe void InitTimeColorSetCalls()
		{
			TimeColorSetCalls = new nint[2]
			{
				(nint)(delegate*<DigitalClockControl, Label>)(&GetTimeLabelForColorSet),
				(nint)(delegate*<Control, System.Drawing.Color, void>)(&SetLabelForeColor)
			};
		}

		private static string GetTimeFormatField(DigitalClockControl a)
		{
			return a.timeFormat;
		}

		private static unsafe void InitTimeFormatGetCalls()
		{
			TimeFormatGetCalls = new nint[1]
			{
				(nint)(delegate*<DigitalClockControl, string>)(&GetTimeFormatField)
			};
		}

		private static Timer GetClockTimerForStart(DigitalClockControl a)
		{
			return a.clockTimer;
		}

		private static bool IsTimerEnabledForStart(Timer a)
		{
			return a.Enabled;
		}

		private static void StartTimer(Timer a)
		{
			a.Start();
		}

		private static unsafe void InitStartCalls()
		{
			// The start and stop tables each pair a read of Enabled with the start or stop call.
			// Start on a running timer or Stop on a stopped one leaves Enabled unchanged.
			StartCalls = new nint[3]
			{
				(nint)(delegate*<DigitalClockControl, Timer>)(&GetClockTimerForStart),
				(nint)(delegate*<Timer, bool>)(&IsTimerEnabledForStart),
				(nint)(delegate*<Timer, void>)(&StartTimer)
			};
		}

		private static Timer GetClockTimerForStop(DigitalClockControl a)
		{
			return a.clockTimer;
		}

		private static bool IsTimerEnabledForStop(Timer a)
		{
			return a.Enabled;
		}

		private static void StopTimer(Timer a)
		{
			a.Stop();
		}

		private static unsafe void InitStopCalls()
		{
			StopCalls = new nint[3]
			{
				(nint)(delegate*<DigitalClockControl, Timer>)(&GetClockTimerForStop),
				(nint)(delegate*<Timer, bool>)(&IsTimerEnabledForStop),
				(nint)(delegate*<Timer, void>)(&StopTimer)
			};
		}

		private static Label GetTimeLabelForFormattedUpdate(DigitalClockControl a)
		{
			return a.timeLabel;
		}

		private static DateTime GetNowForFormattedUpdate()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// Goes through the TimeFormat property rather than the field, so whatever that accessor
		/// does applies here.
		/// </summary>
		private static string GetTimeFormat(DigitalClockControl a)
		{
			return a.TimeFormat;
		}

		private static string FormatDateForFormattedUpdate(ref DateTime a, string b)
		{
			return a.ToString(b);
		}

		private static void SetTextForFormattedUpdate(Control a, string b)
		{
			a.Text = b;
		}

		private static void CallUpdateTimeWithFormat(DigitalClockControl a)
		{
			a.UpdateTimeWithFormat();
		}

		private static unsafe void InitTimeFormatSetCalls()
		{
			// Setting the format maps to one step, UpdateTimeWithFormat, so a new pattern redraws
			// the label straight away instead of at the next Tick.
			TimeFormatSetCalls = new nint[1]
			{
				(nint)(delegate*<DigitalClockControl, void>)(&CallUpdateTimeWithFormat)
			};
		}

		private static Timer GetClockTimerForDispose(DigitalClockControl a)
		{
			return a.clockTimer;
		}

		private static void StopTimerForDispose(Timer a)
		{
			a.Stop();
		}

		private static void DisposeComponent(Component a)
		{
			a.Dispose();
		}

		private static void DisposeBase(DigitalClockControl a, bool b)
		{
			a.DisposeBaseCore(b);
		}

		/// <summary>
		/// base.Dispose can only be called from an instance member, so this helper exists and the
		/// static DisposeBase forwards to it to fit a function-pointer slot.
		/// </summary>
		private void DisposeBaseCore(bool b)
		{
			base.Dispose(b);
		}

		private static unsafe void InitDisposeCalls()
		{
			// Entries in this order: fetch the timer, stop it so no Tick reaches a disposed label,
			// dispose a component, then call base Dispose with the disposing flag.
			DisposeCalls = new nint[4]
			{
				(nint)(delegate*<DigitalClockControl, Timer>)(&GetClockTimerForDispose),
				(nint)(delegate*<Timer, void>)(&StopTimerForDispose),
				(nint)(delegate*<Component, void>)(&DisposeComponent),
				(nint)(delegate*<DigitalClockControl, bool, void>)(&DisposeBase)
			};
		}

		private static void OnHandleCreatedBase(DigitalClockControl a, EventArgs b)
		{
			a.OnHandleCreatedBaseCore(b);
		}

		/// <summary>
		/// Same reason as DisposeBaseCore: base.OnHandleCreated needs an instance member, so
		/// OnHandleCreatedBase forwards here.
		/// </summary>
		private void OnHandleCreatedBaseCore(EventArgs b)
		{
			base.OnHandleCreated(b);
		}

		/// <summary>
		/// DesignMode is true when a designer hosts the control, but it reads false inside the
		/// constructor because the site is not yet assigned.
		/// </summary>
		private static bool IsInDesignMode(DigitalClockControl a)
		{
			return a.DesignMode;
		}

		private static Timer GetClockTimerForHandleCreated(DigitalClockControl a)
		{
			return a.clockTimer;
		}

		private static bool IsTimerEnabledForHandleCreated(Timer a)
		{
			return a.Enabled;
		}

		private static void StartTimerForHandleCreated(Timer a)
		{
			a.Start();
		}

		private static unsafe void InitHandleCreatedCalls()
		{
			// Five steps: base OnHandleCreated, the design-mode check, then fetching the timer,
			// reading its Enabled flag and starting it once a window handle exists.
			HandleCreatedCalls = new nint[5]
			{
				(nint)(delegate*<DigitalClockControl, EventArgs, void>)(&OnHandleCreatedBase),
				(nint)(delegate*<DigitalClockControl, bool>)(&IsInDesignMode),
				(nint)(delegate*<DigitalClockControl, Timer>)(&GetClockTimerForHandleCreated),
				(nint)(delegate*<Timer, bool>)(&IsTimerEnabledForHandleCreated),
				(nint)(delegate*<Timer, void>)(&StartTimerForHandleCreated)
			};
		}
	}
}
