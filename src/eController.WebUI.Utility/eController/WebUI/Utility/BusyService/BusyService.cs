/*
 * Keeps a thread-safe registry of busy jobs, each keyed by a fresh Guid and holding a progress
 * value, a title and a status text; a value of -1 marks indeterminate progress. Adding a job
 * returns a BusyObject handle. Its StatusHandler writes progress and status back through
 * UpdateJob, and its Dispose removes the job. The task variants remove the job when the task
 * completes, through a continuation. Run and RunAsync remove it when the delegate returns or
 * throws. Each add, each update and each successful removal raises OnQueueCollectionChanged with
 * the job's id, which may happen on a background thread.
 */
using System.Collections.Concurrent;

namespace eController.WebUI.Utility.BusyService;

sealed class BusyObject(BusyService busyService, Guid uid, Action<double, string> statusHandler) : IBusyObject {

    public Guid Uid { get; } = uid;
    public Action<double, string> StatusHandler { get; } = statusHandler;

    public void Dispose() {
        busyService.DequeueJob(Uid);
    }
}

public class BusyService : IBusyService {

    public const double IndeterminateValue = -1;

    #region Events

    public event Action<Guid>? OnQueueCollectionChanged;

    #endregion

    #region Public Properties

    /// <summary>
    /// The tuple holds Item1 as progress (-1 for indeterminate), Item2 as the title and Item3 as
    /// the status text.
    /// </summary>
    public IReadOnlyDictionary<Guid, ValueTuple<double, string, string>> Queue => _queue;

    #endregion

    #region Public Methods

    public IBusyObject QueueIndeterminateJob(String title) => AddJob(IndeterminateValue, title);
    public IBusyObject QueueJob(String title) => AddJob(0, title);

    public IBusyObject QueueIndeterminateTask(string title, Task task) => AddAsyncJob(task, IndeterminateValue, title);
    public IBusyObject QueueTask(string title, Task task) => AddAsyncJob(task, 0, title);

    public void Run(Action<IBusyObject> task, string title = "") {
        using var job = AddJob(IndeterminateValue, title);
        task?.Invoke(job);
    }

    public async Task RunAsync(Func<IBusyObject, Task> task, string title = "") {
        // Yielding first hands control back to the caller before the job is queued and the
        // delegate starts.
        await Task.Yield();

        var job = AddJob(IndeterminateValue, title);
        try {
            await task.Invoke(job);
        } finally {
            job.Dispose();
        }
    }

    public void DequeueJob(Guid uid) {
        // The event is raised only when the id was still present, so disposing the same handle
        // twice raises it once.
        if (_queue.TryRemove(uid, out _)) {
            OnQueueCollectionChanged?.Invoke(uid);
        }
    }
    public void DequeueJob(IBusyObject job) => DequeueJob(job.Uid);

    #endregion

    #region Private Properties

    private readonly ConcurrentDictionary<Guid, ValueTuple<double, String, string>> _queue = [];

    #endregion

    #region Private Methods

    /// <summary>
    /// The tuple is a copy, so it is changed and then written back; updates for removed jobs are
    /// ignored.
    /// An update that another one overtakes in between is dropped.
    /// </summary>
    private void UpdateJob(Guid uid, double value, string status) {
        if (_queue.TryGetValue(uid, out var current)) {
            var job = current;
            job.Item3 = status;
            job.Item1 = value;
            _ = _queue.TryUpdate(uid, job, current);
            OnQueueCollectionChanged?.Invoke(uid);
        }
    }
 
    private IBusyObject AddAsyncJob(Task task, double value, String title) {
        var job = AddJob(value, title);
        // The continuation runs however the task ends: success, fault or cancellation. If the task
        // has already finished, the job may be removed before the handle is even returned.
        _ = task.ContinueWith(t => DequeueJob(job.Uid));
        return job;
    }
    private IBusyObject AddJob(double value, String title) {
        var uid = Guid.NewGuid();

        _queue.TryAdd(uid, (value, title, ""));
        OnQueueCollectionChanged?.Invoke(uid);

        // The handler captures this job's uid, so each handle updates only its own entry.
        return new BusyObject(this, uid, (v, s) => UpdateJob(uid, v, s));
    }

    #endregion
}
