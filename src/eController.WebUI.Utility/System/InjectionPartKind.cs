/*
 * Enumerates two injection part kinds: Constructor and InjectAttribute.
 */
namespace System;

internal enum InjectionPartKind {
    Constructor,
    InjectAttribute
}
