/*
 * Empty abstract base for state types, which inherit change notification from NotifyChangeBase.
 */
using eController.WebUI.Utility.ViewModel;

namespace eController.WebUI.Utility.StateManagement;

public abstract class State : NotifyChangeBase
{
}
