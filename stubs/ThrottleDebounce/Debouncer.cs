// Stand-in for the ThrottleDebounce package, which no registry here serves: a small debouncer with
// only the members this program calls.
namespace ThrottleDebounce;

public static class Debouncer
{
    public static RateLimitedFunc<TResult> Debounce<TResult>(
        Func<TResult> func, TimeSpan wait, bool leading = false, bool trailing = true) =>
        new(func, wait, leading, trailing);
}

/// <summary>
/// Each Invoke restarts the wait; func runs once the wait has passed since the last call (trailing),
/// and at once on the first call of a quiet period (leading). Once disposed, it runs func no more.
/// </summary>
public sealed class RateLimitedFunc<TResult>(Func<TResult> func, TimeSpan wait, bool leading, bool trailing) : IDisposable
{
    private readonly object _gate = new();
    private Timer? _timer;
    private int _generation;
    private bool _pending;
    private bool _disposed;
    private TResult? _result;

    /// <summary>
    /// Returns the result of the last run of func, or default before it first ran.
    /// </summary>
    public TResult? Invoke()
    {
        lock (_gate)
        {
            if (_disposed)
            {
                return _result;
            }

            var quiet = _timer is null;
            var generation = ++_generation;
            _timer?.Dispose();
            _timer = new Timer(_ => Elapsed(generation), null, wait, Timeout.InfiniteTimeSpan);
            if (!(quiet && leading))
            {
                _pending = trailing;
                return _result;
            }
        }

        return Run();
    }

    private void Elapsed(int generation)
    {
        lock (_gate)
        {
            if (generation != _generation)
            {
                return;
            }

            _timer!.Dispose();
            _timer = null;
            if (!_pending)
            {
                return;
            }

            _pending = false;
        }

        Run();
    }

    public void Dispose()
    {
        lock (_gate)
        {
            _disposed = true;
            ++_generation;
            _timer?.Dispose();
            _timer = null;
        }
    }

    private TResult Run()
    {
        var result = func();
        lock (_gate)
        {
            _result = result;
        }

        return result;
    }
}
