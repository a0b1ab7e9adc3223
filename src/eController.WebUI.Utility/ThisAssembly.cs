#pragma warning disable SA1652 // Enable XML documentation output

// Generated file.

/// <summary>
/// The core details of the current assembly's identify.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.146.9529")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The git commit id used to build the assembly.
    /// </summary>
    internal const global::System.String GitCommitId = "8957fdda8b359dd42d3bd9461d0beb1e122b5e6c";

    /// <summary>
    /// The date of the git commit id used to build the assembly.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638676296350000000, global::System.DateTimeKind.Utc);

    /// <summary>
    /// Gets a value indicating whether this is a pre-release build.
    /// </summary>
    internal const global::System.Boolean IsPrerelease = false;

    /// <summary>
    /// Gets a value indicating whether this build is purely official public build
    /// with no source control modifications and no differing build output.
    /// </summary>
    internal const global::System.Boolean IsPublicRelease = false;

    /// <summary>
    /// The assembly configuration.
    /// </summary>
    internal const string AssemblyConfiguration = "Debug";

    /// <summary>
    /// The assembly's informational version.
    /// </summary>
    internal const string AssemblyInformationalVersion = "3.2.3.13+8957fdda8b";

    /// <summary>
    /// The assembly's file version.
    /// </summary>
    internal const string AssemblyFileVersion = "3.2.3.13";

    /// <summary>
    /// The root namespace of the assembly this type is embedded in.
    /// </summary>
    internal const string RootNamespace = "eController.WebUI.Utility";

    /// <summary>
    /// Gets the name of this assembly.
    /// </summary>
    internal const string AssemblyName = "eController.WebUI.Utility";

    /// <summary>
    /// Gets the assembly title.
    /// </summary>
    internal const string AssemblyTitle = "eController.WebUI.Utility";

    /// <summary>
    /// Gets the assembly version.
    /// </summary>
    internal const string AssemblyVersion = "3.2.0.0";
}
