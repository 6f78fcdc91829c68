/*
 * Adapts System.Timers.Timer to ITimer. Each TimerIntervalElapsed subscription is wrapped in an
 * Elapsed handler that forwards the signal time. The wrappers are kept per subscriber, so
 * unsubscribing and Dispose can detach exactly those handlers.
 */
using Launcher.Core.Contracts;

namespace Launcher.Core.Models;

public class LauncherAppTimer : ITimer, IDisposable
{
	private readonly System.Timers.Timer? systemTimer;
	/// <summary>
	/// Each add creates a new wrapper that no later delegate compares equal to, so this map is the
	/// only way to find a wrapper again for removal. After Dispose it is null, and add and remove
	/// then do nothing.
	/// </summary>
	private Dictionary<TimerIntervalElapsedEventHandler, List<System.Timers.ElapsedEventHandler>?>? handlers = new();
	private bool isDisposed;

	public LauncherAppTimer()
	{
		systemTimer = new System.Timers.Timer();
	}


	public event TimerIntervalElapsedEventHandler TimerIntervalElapsed
	{
		add
		{
			if (handlers != null)
			{
				var systemElapsedEventHandler = new System.Timers.ElapsedEventHandler((sender, args) => value?.Invoke(sender, args.SignalTime));
				if (!handlers.ContainsKey(value)) { handlers.Add(value, new List<System.Timers.ElapsedEventHandler>()); }
				handlers[value]!.Add(systemElapsedEventHandler);
				if (systemTimer != null)
					systemTimer.Elapsed += systemElapsedEventHandler;
			}
		}
		remove
		{
			if (handlers != null && handlers.ContainsKey(value))
			{
				// Detaches the newest wrapper first, so a handler added twice needs two removals
				// before it stops firing.
				systemTimer!.Elapsed -= handlers[value]?.Last();
				handlers[value]?.RemoveAt(handlers[value]!.Count - 1);
				if (handlers[value]?.Any() == false)
				{
					handlers.Remove(value);
				}
			}
		}
	}

	public bool Enabled
	{
		get
		{
			if (systemTimer != null)
				return systemTimer.Enabled;
			else
				return false;
		}
		set
		{
			if (systemTimer != null)
				systemTimer.Enabled = value;
		}
	}

	public double Interval
	{
		get => systemTimer!.Interval;
		set => systemTimer!.Interval = value;
	}

	public void Start()
	{
		systemTimer!.Start();
	}
	public void Stop()
	{
		systemTimer!.Stop();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The finalizer passes false, which only marks the object disposed and leaves the timer alone.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (isDisposed) return;
		if ((handlers != null) && disposing)
		{
			// dispose managed state (managed objects)
			foreach (var list in handlers.Values)
			{
				if (list != null && list.Any())
				{
					list.ForEach(handler => { systemTimer!.Elapsed -= handler; });
				}
			}
			systemTimer!.Dispose();
			handlers.Clear();
			handlers = null;

		}
		isDisposed = true;
	}

	~LauncherAppTimer()
	{
		Dispose(false);
	}
}
