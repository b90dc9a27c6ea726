// Written from its callers (no file of the first commit holds it): the runners and output recorders name the
// orchestrator file written for a source file; only the member called.
using System.IO;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class EtlOrchestratorTargetPath
{
    /// <summary>"pkgs/Load.dtsx" gives "pkgs/Load.sql": the source file's folder and its orchestrator's SQL file name.</summary>
    public static string FromSourceFile(string sourceFile)
        => Path.Combine(Path.GetDirectoryName(sourceFile) ?? string.Empty, EtlNameUtilities.BuildSqlFileName(Path.GetFileNameWithoutExtension(sourceFile)));
}
