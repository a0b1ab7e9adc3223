/*
 * Component base bound to a DataContext parameter. When the context implements
 * INotifyPropertyChanged, each property change schedules a re-render through InvokeAsync. The
 * handler moves when the context is replaced and is removed on Dispose. DebouncedRender blocks
 * rendering until the debouncer fires after its delay and turns rendering back on. After Dispose,
 * ShouldRender returns false and any pending delayed render is cancelled.
 */
using System.ComponentModel;
using eController.Util;

using Microsoft.AspNetCore.Components;

namespace eController.WebUI.Utility.DynamicComponent;

public abstract class FrameworkComponent : FrameworkComponent<object> { }
public abstract class FrameworkComponent<T> : DynamicComponentBase, IDisposable {

    [Parameter]
    public required T DataContext {
        get {
            return _dataContext;
        }

        set {
            if (_dataContext is INotifyPropertyChanged oldInc) {
                oldInc.PropertyChanged -= DataContextChanged;
            }

            _dataContext = value;

            if (_dataContext is INotifyPropertyChanged newInc) {
                newInc.PropertyChanged += DataContextChanged;
            }
        }
    }

    private void DataContextChanged(object? sender, PropertyChangedEventArgs e) => StateHasChangedOnUiThread();
    protected Task StateHasChangedOnUiThread() => InvokeAsync(StateHasChanged);

    private readonly Lazy<Debouncer> _debouncer;
    private bool _shouldRender = true;
    protected bool _isDisposed = false;

    private T _dataContext = default!;
    protected TimeSpan _defaultRenderDelay = TimeSpan.FromMilliseconds(150);

    public FrameworkComponent() {
        // Being lazy, the debouncer is built only once DebouncedRender is first called, and it
        // reads _defaultRenderDelay at that moment, so a derived constructor can change the delay
        // first.
        _debouncer = new(() => new(_defaultRenderDelay, _DelayedRender_Elapsed));
    }

    protected void DebouncedRender(TimeSpan? timeout = null) {
        // Renders in between are skipped until the delayed render.
        _shouldRender = false;
        _debouncer.Value.Run(timeout ?? _defaultRenderDelay).Preserve();
    }

    private Task _DelayedRender_Elapsed() => InvokeAsync(() => {
        if (!_isDisposed) {
            _shouldRender = true;
            StateHasChanged();
        }
    });

    protected override bool ShouldRender() => _shouldRender && !_isDisposed;

    public virtual void Dispose() {
        _isDisposed = true;
        if (_dataContext is INotifyPropertyChanged inc) {
            inc.PropertyChanged -= DataContextChanged;
        }
        // Checking IsValueCreated avoids building a debouncer only to cancel it.
        if (_debouncer.IsValueCreated) {
            _debouncer.Value.Cancel();
        }
    }
}
