using System.Text;

namespace eController.WebUI.Utility.Helper;

public static class UriExtensions {
    /// <summary>
    /// Query and fragment are dropped and a trailing slash is always added: a base of /a/?q=1 with
    /// "/b/" and "c" gives /a/b/c/.
    /// </summary>
    public static Uri Append(this Uri uri, params string[] paths) {
        ReadOnlySpan<char> trimmedPath = uri.GetLeftPart(UriPartial.Path).AsSpan().TrimEnd('/');
        StringBuilder sb = new();
        _ = sb.Append(trimmedPath).Append('/');

        foreach (var path in paths) {
            _ = sb.Append(path.AsSpan().Trim('/')).Append('/');
        }

        return new Uri(sb.ToString());
    }
}
