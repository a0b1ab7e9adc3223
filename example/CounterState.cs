/*
 * A State holding one counter, set through SetValue so changes notify.
 */
using eController.WebUI.Utility.StateManagement;

namespace Example;

public class CounterState : State {
    private int _count;
    public int Count { get => _count; set => SetValue(ref _count, value); }
}
