/*
 * Polled timer that runs an Action or a Func<bool> once Elapsed exceeds Interval, then stops,
 * restarts or closes itself according to its ICTType. Invoke must be called repeatedly, for
 * example each frame, because nothing fires on its own. start holds the moment the run began, or
 * -1 when stopped. fix holds the paused time so far, or, while paused, the pause moment minus that
 * total. Both pause flags share fix, and a closed timer logs an error on every further call.
 */
using UnityEngine;
using System;

public class ICT
{
    private float interval;
    private Action action;
    private Func<bool> func;
    private ICTType type;
    private bool ignoreTimeScale;
    private float fix;
    private bool isPause;
    private bool isPause2;
    /// <summary>
    /// -1 is the stopped marker that Enabled tests.
    /// </summary>
    private float start = -1f;
    private ICT(float _interval, ICTType _type, bool _ignoreTimeScale)
    {
        interval = _interval;
        type = _type;
        ignoreTimeScale = _ignoreTimeScale;
    }
    public ICT(float _interval, Action _action, ICTType _type, bool _ignoreTimeScale)
        : this(_interval, _type, _ignoreTimeScale)
    {
        action = _action;
        func = null;
        // A null callback leaves the timer closed from construction.
        IsClosed = action == null;
    }
    public ICT(float _interval, Func<bool> _func, ICTType _type, bool _ignoreTimeScale)
        : this(_interval, _type, _ignoreTimeScale)
    {
        func = _func;
        action = null;
        IsClosed = func == null;
    }
    private float time
    {
        // Unscaled real time keeps counting when Time.timeScale is 0, but Time.time does not.
        get { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; }
    }
    public bool IsClosed
    {
        get;
        private set;
    }
    public bool Enabled
    {
        get
        {
            return start != -1f;
        }
        private set
        {
            if (value)
            {
                if (!Enabled)
                {
                    Start();
                }
            }
            else
            {
                if (Enabled)
                {
                    Stop();
                }
            }
        }
    }
    public bool Paused
    {
        get
        {
            return isPause;
        }
        private set
        {
            if (value)
            {
                if (!Paused)
                {
                    Pause();
                }
            }
            else
            {
                if (Paused)
                {
                    Start();
                }
            }
        }
    }
    public float Elapsed
    {
        get
        {
            // Example: a timer started at 10 and paused at 14 has fix = 14, so Elapsed holds at 14
            // − 10 = 4. Resumed at 20, fix becomes 20 − 14 = 6, and at 25 Elapsed reads 25 − 10 −
            // 6 = 9.
            return Enabled ? time - start - ((isPause || isPause2) ? (time - fix) : fix) : 0f;
        }
    }
    public float Interval
    {
        get { return interval; }
    }
    private bool AlreadyClosed()
    {
        if (IsClosed)
        {
            Debug.LogError("[ICT] Already Closed!");
        }
        return IsClosed;
    }
    public void Restart()
    {
        if (AlreadyClosed())
        {
            return;
        }
        Stop();
        Start();
    }
    public void Start()
    {
        if (AlreadyClosed())
        {
            return;
        }
        // Start on a running timer does nothing; on a paused one it resumes.
        if (!Enabled || isPause)
        {
            if (isPause)
            {
                // Turns the stored pause moment back into the running total of paused time.
                fix = time - fix;
                isPause = false;
            }
            else
            {
                start = time;
            }
        }
    }
    public void Stop()
    {
        if (AlreadyClosed())
        {
            return;
        }
        if (Enabled)
        {
            fix = 0f;
            isPause = false;
            start = -1f;
        }
    }
    public void Pause()
    {
        if (AlreadyClosed())
        {
            return;
        }
        if (Enabled && !isPause)
        {
            isPause = true;
            // Stores the pause moment minus the prior paused total, so Elapsed stays frozen until
            // Start converts it back.
            fix = time - fix;
        }
    }
    public void Close()
    {
        if (AlreadyClosed())
        {
            return;
        }
        Stop();
        IsClosed = true;
    }
    public void Invoke()
    {
        if (AlreadyClosed())
        {
            return;
        }
        // The comparison is strict, so an elapsed time exactly equal to Interval does not fire.
        if (Enabled && !Paused && Elapsed > Interval)
        {
            if (action != null)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                // Exceptions from the callback are logged, and the type-based rescheduling still
                // happens.
                switch (type)
                {
                    // Idle waits for an explicit Start, Loop begins a new interval measured from
                    // now, and Once ends the timer for good.
                    case ICTType.Idle:
                        Stop();
                        break;
                    case ICTType.Loop:
                        Restart();
                        break;
                    case ICTType.Once:
                        Close();
                        break;
                }
            }
            if (func != null)
            {
                bool end = false;
                try
                {
                    end = func();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                // A Func that throws leaves end false, so the timer restarts as if the Func had
                // returned false.
                if (end)
                {
                    // Returning true ends the run: Idle and Loop stop and can be started again,
                    // while Once closes.
                    switch (type)
                    {
                        case ICTType.Idle:
                        case ICTType.Loop:
                            Stop();
                            break;
                        case ICTType.Once:
                            Close();
                            break;
                    }
                }
                else
                {
                    Restart();
                }
            }
        }
    }
    public void Pause2()
    {
        if (AlreadyClosed())
        {
            return;
        }
        // A second, independent pause that uses the same fix bookkeeping; it is refused while the
        // main pause is on.
        if (Enabled && !Paused && !isPause2)
        {
            fix = time - fix;
            isPause2 = true;
        }
    }
    public void Resume2()
    {
        if (AlreadyClosed())
        {
            return;
        }
        if (Enabled && isPause2)
        {
            isPause2 = false;
            fix = time - fix;
        }
    }
}
