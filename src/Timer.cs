/// <summary>
/// A countdown that TimerManager advances each frame while it runs. It counts ticks of
/// interval milliseconds, up to repeatCount, and stops when the started time has passed.
/// </summary>
public class Timer
{
    private readonly float interval;
    private readonly int repeatCount;
    private float duration;
    private float elapsed;
    private float tickElapsed;
    private int tickCount;

    public bool IsRunning { get; private set; }

    public Timer(int interval, int repeatCount)
    {
        this.interval = interval / 1000f;
        this.repeatCount = repeatCount;
    }

    /// <summary>
    /// Starts counting for the given number of seconds.
    /// </summary>
    public void Start(float time)
    {
        duration = time;
        ReStart();
    }

    /// <summary>
    /// Counts again from zero with the last started time.
    /// </summary>
    public void ReStart()
    {
        elapsed = 0;
        tickElapsed = 0;
        tickCount = 0;
        IsRunning = true;
        if (TimerManager.Instance != null)
        {
            TimerManager.Instance.AddTimer(this);
        }
    }

    public void Stop()
    {
        IsRunning = false;
    }

    public void Update(float deltaTime)
    {
        if (!IsRunning)
        {
            return;
        }
        elapsed += deltaTime;
        tickElapsed += deltaTime;
        while (interval > 0 && tickElapsed >= interval && tickCount < repeatCount)
        {
            tickElapsed -= interval;
            tickCount++;
        }
        if (elapsed >= duration || tickCount >= repeatCount)
        {
            IsRunning = false;
        }
    }
}
