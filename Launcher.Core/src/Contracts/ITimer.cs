/*
 * Disposable timer contract that raises TimerIntervalElapsed with a DateTime; the delegate below
 * defines that event's sender and time arguments.
 */
using System;

namespace Launcher.Core.Contracts
{
    public interface ITimer: IDisposable
    {
        event TimerIntervalElapsedEventHandler TimerIntervalElapsed;
        bool Enabled { get; set; }
        double Interval { get; set; }
        void Start();
        void Stop();
    }

    public delegate void TimerIntervalElapsedEventHandler(object sender, DateTime dateTime);
}
