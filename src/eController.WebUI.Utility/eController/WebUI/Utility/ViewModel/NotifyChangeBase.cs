using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace eController.WebUI.Utility.ViewModel;

/// <summary>
/// Derived view models route their setters through SetValue, so change events fire only on real
/// changes.
/// </summary>
public abstract class NotifyChangeBase : INotifyPropertyChanged
{
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Checks if a property already matches a desired value.  Sets the property and
    /// notifies listeners only when necessary.
    /// </summary>
    /// <typeparam name="T">Type of the property.</typeparam>
    /// <param name="field">A reference to the property field with auto-backing.</param>
    /// <param name="value">The desired value for the property.</param>
    /// <param name="propertyName">Name of the property used to notify listeners.  This
    /// value is optional and can be provided automatically when invoked from compilers that
    /// support <see cref="CallerMemberNameAttribute"/>.</param>
    /// <returns>True if the value was changed, false if the existing value matched the
    /// desired value.</returns>
    protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        // The default comparer uses Equals. For reference types without an override that means
        // identity, so mutating an object and assigning it again raises nothing.
        return SetValue(ref field, value, EqualityComparer<T>.Default, propertyName);
    }

    /// <summary>
    /// Checks if a property already matches a desired value.  Sets the property and
    /// notifies listeners only when necessary.
    /// </summary>
    /// <typeparam name="T">Type of the property.</typeparam>
    /// <param name="field">A reference to the property field with auto-backing.</param>
    /// <param name="value">The desired value for the property.</param>
    /// <param name="equalityComparer">The equality comparer to perform the value check.</param>
    /// <param name="propertyName">Name of the property used to notify listeners.  This
    /// value is optional and can be provided automatically when invoked from compilers that
    /// support <see cref="CallerMemberNameAttribute"/>.</param>
    /// <returns>True if the value was changed, false if the existing value matched the
    /// desired value.</returns>
    protected bool SetValue<T>(ref T field, T value, IEqualityComparer<T> equalityComparer, [CallerMemberName] string? propertyName = null)
    {
        ArgumentNullException.ThrowIfNull(equalityComparer, nameof(equalityComparer));

        // Equal values leave the field untouched and raise nothing. The false result lets callers
        // skip dependent work.
        if (!equalityComparer.Equals(field, value))
        {
            // The field is assigned before notifying, so handlers read the new value.
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets <c>PropertyChanged</c> to trigger with a given property name. Use this method when you
    /// need to explicitly call PropertyChanged.
    /// </summary>
    /// <param name="propertyName">Name of the property used to notify listeners.  This
    /// value is optional and can be provided automatically when invoked from compilers that
    /// support <see cref="CallerMemberNameAttribute"/>.</param>
    public virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // A null name throws here, after SetValue has already stored the value. CallerMemberName
        // fills the name when this is called from a property.
        ArgumentNullException.ThrowIfNull(propertyName, nameof(propertyName));

        // With no subscribers, nothing is raised. Overrides must raise the event themselves or
        // call this base.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
