// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger;

public static class Topic {
    /// <summary>
    /// Joins topic segments with '/': Join("a", "b") gives "a/b".
    /// </summary>
    public static string Join(params string[] segments) => string.Join('/', segments);
}
