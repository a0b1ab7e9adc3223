/*
 * Exercises BusyService's job queue. Queued jobs appear in Queue keyed by Uid as (progress, name,
 * status) tuples. They leave on dispose or when their task ends, and Run and RunAsync hold a job
 * only while the work runs. OnQueueCollectionChanged is recorded to check which job each change
 * concerns.
 */
using eController.WebUI.Utility.BusyService;

namespace eController.WebUI.Tests;

public class BusyServiceTests {
    [Fact]
    public void Jobs_take_progress_and_status_and_leave_on_dispose() {
        var busy = new BusyService();
        var changes = new List<Guid>();
        busy.OnQueueCollectionChanged += changes.Add;

        var job = busy.QueueJob("copy");
        var spinner = busy.QueueIndeterminateJob("wait");
        job.StatusHandler(0.5, "half");

        // Progress 0.5 and status "half" come from StatusHandler, while the name stays "copy".
        Assert.Equal((0.5, "copy", "half"), busy.Queue[job.Uid]);
        // An indeterminate job starts at IndeterminateValue with an empty status.
        Assert.Equal((BusyService.IndeterminateValue, "wait", ""), busy.Queue[spinner.Uid]);

        job.Dispose();
        // After the first Dispose, neither this status call nor the second Dispose raises a
        // change, so the recorded list holds only add job, add spinner, status update, remove job.
        job.StatusHandler(1, "late");
        job.Dispose();

        Assert.Equal([spinner.Uid], busy.Queue.Keys);
        Assert.Equal([job.Uid, spinner.Uid, job.Uid, job.Uid], changes);
    }

    [Fact]
    public void A_task_job_leaves_when_its_task_ends_faulted_too() {
        var busy = new BusyService();
        var done = new TaskCompletionSource();
        var failed = new TaskCompletionSource();
        busy.QueueTask("load", done.Task);
        var failing = busy.QueueIndeterminateTask("fail", failed.Task);

        done.SetResult();
        // The test waits up to 5000 ms for removal rather than expecting it the moment SetResult
        // returns.
        Assert.True(SpinWait.SpinUntil(() => busy.Queue.Count == 1, 5000));
        Assert.Equal([failing.Uid], busy.Queue.Keys);

        // A faulted task removes its job just like a completed one.
        failed.SetException(new InvalidOperationException());
        Assert.True(SpinWait.SpinUntil(() => busy.Queue.Count == 0, 5000));
    }

    [Fact]
    public async Task Run_and_RunAsync_hold_a_job_while_working_and_remove_it_when_the_work_throws() {
        var busy = new BusyService();
        var seen = new List<bool>();

        // Inside the work the job is already in Queue; once the exception escapes it is gone, as
        // the Empty check at the end shows.
        Assert.Throws<InvalidOperationException>(() => busy.Run(job => {
            seen.Add(busy.Queue.ContainsKey(job.Uid));
            throw new InvalidOperationException();
        }));
        await Assert.ThrowsAsync<InvalidOperationException>(() => busy.RunAsync(async job => {
            // Yielding first means the check and the throw happen after an await, so removal on a
            // failing asynchronous body is covered.
            await Task.Yield();
            seen.Add(busy.Queue.ContainsKey(job.Uid));
            throw new InvalidOperationException();
        }));

        Assert.Equal([true, true], seen);
        Assert.Empty(busy.Queue);
    }
}
