/*
 * Tests StateManager and State. The manager creates each state type once, builds it through the
 * service provider with constructor arguments and Inject properties, and disposes IDisposable
 * states with its scope. SessionState needs IBusyService both in its constructor and through a
 * get-only Inject property. StrictState needs it only as an injected property.
 */
using eController.WebUI.Utility.BusyService;
using eController.WebUI.Utility.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

public class CounterState : State {
    private int _count;
    public int Count { get => _count; set => SetValue(ref _count, value); }
}

public class SessionState(IBusyService busy) : State, IDisposable {
    public IBusyService Busy { get; } = busy;
    [Inject] public IBusyService Injected { get; } = null!;
    /// <summary>
    /// Spare starts as a new BusyService, yet the first test finds it null afterwards, with no
    /// BusyService registered.
    /// </summary>
    [Inject] public BusyService? Spare { get; set; } = new();
    public bool Disposed { get; private set; }
    public void Dispose() => Disposed = true;
}

public class StrictState : State {
    [Inject] public IBusyService Busy { get; set; } = null!;
}

public class StateTests {
    [Fact]
    public void StateManager_creates_each_state_once_through_the_services_and_disposes_it() {
        using var services = new ServiceCollection()
            .AddSingleton<IBusyService, BusyService>()
            .AddScoped<StateManager>()
            .BuildServiceProvider();
        var scope = services.CreateScope();
        var states = scope.ServiceProvider.GetRequiredService<StateManager>();

        // GetOrRegister on the next line returns this same instance instead of making a second
        // one.
        var state = states.RegisterState<SessionState>().Get<SessionState>();

        Assert.Same(state, states.GetOrRegister<SessionState>());
        Assert.Same(services.GetRequiredService<IBusyService>(), state.Busy);
        // The get-only injected property is filled too, with the same singleton as the constructor
        // argument.
        Assert.Same(state.Busy, state.Injected);
        Assert.Null(state.Spare);
        // Disposing the scope disposes the scoped StateManager, and with it the SessionState.
        scope.Dispose();
        Assert.True(state.Disposed);
    }

    [Fact]
    public void A_second_registration_or_a_missing_required_service_throws() {
        var states = new StateManager(new ServiceCollection().BuildServiceProvider());

        states.RegisterState<CounterState>();

        // A second registration of the same type throws InvalidDataException.
        Assert.Throws<InvalidDataException>(() => states.RegisterState<CounterState>());
        // The empty provider lacks IBusyService, both as an Inject property and as a constructor
        // argument, and each case throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => states.GetOrRegister<StrictState>());
        Assert.Throws<InvalidOperationException>(() => states.GetOrRegister<SessionState>());
    }

    [Fact]
    public void PropertyChanged_is_raised_only_on_a_real_change() {
        var state = new CounterState();
        var names = new List<string?>();
        state.PropertyChanged += (_, e) => names.Add(e.PropertyName);

        state.Count = 1;
        state.Count = 1;
        state.Count = 2;

        // Setting the same value 1 twice raises nothing the second time, so three sets give two
        // names.
        Assert.Equal(["Count", "Count"], names);
    }
}
