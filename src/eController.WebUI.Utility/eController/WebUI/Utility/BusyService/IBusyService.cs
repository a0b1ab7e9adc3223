/*
 * Contract for the busy-job queue: queue jobs or tasks with determinate or indeterminate progress,
 * run delegates wrapped in a job, and remove jobs by handle or id.
 */
namespace eController.WebUI.Utility.BusyService;

public interface IBusyObject : IDisposable {
    Guid Uid { get; }
    Action<double, string> StatusHandler { get; }
}

public interface IBusyService {

    IBusyObject QueueTask(String title, Task task);
    void Run(Action<IBusyObject> task, string title = "");
    Task RunAsync(Func<IBusyObject, Task> task, string title = "");
    IBusyObject QueueIndeterminateTask(string title, Task task);

    IBusyObject QueueJob(String title);
    IBusyObject QueueIndeterminateJob(String title);

    void DequeueJob(Guid uid);
    void DequeueJob(IBusyObject job);
}
