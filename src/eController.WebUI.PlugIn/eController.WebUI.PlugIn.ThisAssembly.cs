using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.146.9529")]
static class ThisAssembly {
    /// <summary>
    /// The version specified in the project.
    /// </summary>
    internal const string AssemblyInformationalVersion = "1.1.6.7+8957fdda8b";
    /// <summary>
    /// The git commit ID associated with the current build.
    /// </summary>
    internal const string GitCommitId = "8957fdda8b359dd42d3bd9461d0beb1e122b5e6c";
    /// <summary>
    /// The date the git commit was authored per the <see cref="GitCommitId"/>.
    /// If the git tree is dirty, the value of this field may not match the actual value in the build,
    /// because intentionally this value does NOT include the date and time of the current build.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(638676296350000000L, DateTimeKind.Utc);
    /// <summary>
    /// Indicates whether the build is a public release.
    /// </summary>
    internal const bool IsPublicRelease = false;
    /// <summary>
    /// Indicates whether the build is of a pre-release version.
    /// </summary>
    internal const bool IsPrerelease = false;
    /// <summary>
    /// The version specified in the project, potentially fixed up to be a legal assembly version.
    /// </summary>
    internal const string AssemblyVersion = "1.1.0.0";
    /// <summary>
    /// The version specified in the project, potentially fixed up to be a legal assembly version, plus a prerelease identifier.
    /// </summary>
    internal const string AssemblyFileVersion = "1.1.6.7";
    /// <summary>
    /// The name of the project.
    /// </summary>
    internal const string AssemblyTitle = "eController.WebUI.PlugIn";
    /// <summary>
    /// The name of the project.
    /// </summary>
    internal const string AssemblyName = "eController.WebUI.PlugIn";
    /// <summary>
    /// The configuration indicator passed to the MSBuild process.
    /// </summary>
    internal const string AssemblyConfiguration = "Debug";
    /// <summary>
    /// The root namespace of the main assembly of the project.
    /// </summary>
    internal const string RootNamespace = "eController.WebUI.PlugIn";
}
