namespace System;

/// <summary>
/// Provides extension methods for the <see cref="Type"/> class.
/// It is intended to be used with injection-related scenarios,
/// defining properties and behaviors for handling default values
/// and numeric type classification.
/// </summary>
internal static class TypeExtensions
{
    /// <summary>
    /// Retrieves the default value for a given type. If the type is a value type,
    /// it creates and returns an instance of the type. If the type is a reference
    /// type, it returns null.
    /// </summary>
    /// <param name="type">The type for which to determine the default value.</param>
    /// <returns>
    /// The default value for the specified type. Returns an instance for value
    /// types or null for reference types.
    /// </returns>
    public static object? GetDefaultValue(this Type type) =>
        type.IsValueType ? Activator.CreateInstance(type) : null;

    /// <summary>
    /// Determines whether the specified <see cref="Type"/> is a numeric type, such as integer, decimal, or floating-point.
    /// </summary>
    /// <param name="type">The type to be checked.</param>
    /// <returns>Returns <c>true</c> if the type is numeric; otherwise, <c>false</c>.</returns>
    public static bool IsNumericType(this Type type)
    {
        // Enums report their underlying type code, so they count as numeric. Nullable<T> reports
        // Object, and char and bool are excluded, so none of these count.
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Byte:
            case TypeCode.SByte:
            case TypeCode.UInt16:
            case TypeCode.UInt32:
            case TypeCode.UInt64:
            case TypeCode.Int16:
            case TypeCode.Int32:
            case TypeCode.Int64:
            case TypeCode.Decimal:
            case TypeCode.Double:
            case TypeCode.Single:
                return true;
            default:
                return false;
        }
    }
}
