namespace eController.Util;

/// <summary>
/// A debouncer is an utility function which prevents multiple execution of the same code within a short period of time.
/// </summary>
/// <param name="timeout">Default timeout.</param>
internal class Debouncer(TimeSpan timeout, Func<Task> onTimeout)
{
    private readonly TimeSpan _defaultTimeout = timeout;
    private readonly Func<Task> _onTimeout = onTimeout;
    private Task? _runner;
    /// <summary>
    /// Finished runner tasks wait here until the next Run or Reset awaits them, so a failure in
    /// onTimeout surfaces to that caller.
    /// </summary>
    private readonly Queue<Task> _finishedTasks = [];
    private readonly object _lockObj = new();
    private DateTime? _earliestTrigger = null;

    /// <summary>
    /// Start a timer if none is running, do nothing otherwise.
    /// </summary>
    public ValueTask Run(TimeSpan? timeout = null) =>
        RunInternal(resetWhenRunning: false, timeout);

    /// <summary>
    /// Reset the timer to wait for additional operations.
    /// </summary>
    public ValueTask Reset(TimeSpan? timeout = null) =>
        RunInternal(resetWhenRunning: true, timeout);

    private async ValueTask RunInternal(bool resetWhenRunning, TimeSpan? timeout)
    {
        List<Task>? tasks = null;
        var realTimeout = timeout ?? _defaultTimeout;

        lock (_lockObj)
        {
            while (_finishedTasks.TryDequeue(out var fTask))
                (tasks ??= []).Add(fTask);

            if (resetWhenRunning)
            {
                // Reset always moves the deadline. A running loop picks up the new deadline after
                // its current delay and sleeps again.
                _earliestTrigger = DateTime.Now + realTimeout;

                _runner ??= Task.Run(Runner);
            }
            else
            {
                // Run never extends a pending deadline; it only starts a timer when none is
                // active.
                // A cancelled runner that still sleeps picks up the new deadline.
                if (_runner != null && _earliestTrigger != null)
                    return;

                _earliestTrigger = DateTime.Now + realTimeout;
                _runner ??= Task.Run(Runner);
            }
        }

        // This is awaited outside the lock because await is not allowed inside a lock block.
        if (tasks != null)
            await Task.WhenAll(tasks);
    }

    private async Task Runner()
    {
        while (true)
        {
            var now = DateTime.Now;
            DateTime targetTime;

            lock (_lockObj)
            {
                // Cancel cleared the deadline, so the loop ends without calling onTimeout.
                if (_earliestTrigger == null)
                {
                    if (_runner != null)
                    {
                        _finishedTasks.Enqueue(_runner);
                        _runner = null;
                    }

                    return;
                }

                targetTime = _earliestTrigger.Value;

                if (now >= targetTime)
                {
                    if (_runner == null)
                    {
                        // Should not happen, we are a previously run task.
                        throw new InvalidOperationException();
                    }
                    else
                    {
                        // The runner is cleared before onTimeout runs, so a Run during the
                        // callback starts a fresh timer.
                        _finishedTasks.Enqueue(_runner);
                        _runner = null;
                        break;
                    }
                }
            }

            // The delay comes from the deadline read under the lock. The loop checks again
            // afterwards because Reset may have moved the deadline later.
            await Task.Delay(targetTime - now).ConfigureAwait(false);
        }

        // Time to run

        await _onTimeout().ConfigureAwait(false);
    }

    public void Cancel()
    {
        lock (_lockObj)
            _earliestTrigger = null;
    }
}
