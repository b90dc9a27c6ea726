/*
 * Names the parts of an installation: the orchestrator and sql folders, the executable names, the
 * archive extensions and where the launcher lives. Relative paths are joined with the platform's
 * separator, so BinRelativePath is orchestrator/scai on Unix and orchestrator\scai on Windows.
 */
namespace Snowflake.SnowConvert.Cli.Infrastructure.Platform;

public static class ScaiLayout
{
    public const string OrchestratorDir = "orchestrator";
    public const string SqlDir = "sql";

    public const string BinName = "scai";
    public const string BinExeName = "scai.exe";

    public const string ArchiveExtensionWindows = ".zip";
    public const string ArchiveExtensionUnix = ".tar.gz";

    public const string LauncherDirName = "bin";
    public const string WindowsLauncherFileName = "scai.cmd";

    public static readonly string BinRelativePath = Path.Combine(OrchestratorDir, BinName);
    public static readonly string BinExeRelativePath = Path.Combine(OrchestratorDir, BinExeName);

    public static string GetUnixLauncherPath()
    {
        // The Unix launcher always sits under .local/bin in the user's home, while the Windows
        // launcher depends on the base directory the caller passes.
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            ".local",
            LauncherDirName,
            BinName
        );
    }

    public static string GetWindowsLauncherPath(string baseDir)
    {
        return Path.Combine(baseDir, LauncherDirName, WindowsLauncherFileName);
    }
}
