/*
 * Builds the flat-file object name from a scope plus the connection manager name. Project-level
 * connections use the project scope taken from the parent file path, and package-level ones use
 * the package key without its extension.
 */
using System.IO;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

public static class SsisFlatFileIdentity
{
    public static string Of(SsisPreConversionAssessmentContext ctx, SsisFlatFileConnection connection)
    {
        return Build(
            ctx.PackageKey,
            SsisFlatFileConnectionManagerReader.ExtractProjectScope(ctx.ParentFilePath),
            connection.Name,
            connection.IsProjectLevel);
    }

    public static string Build(
        string packageKey,
        string projectScope,
        string connectionManagerName,
        bool isProjectLevel)
    {
        return EtlTableIdentity.FlatFileObjectName(
            Scope(packageKey, projectScope, isProjectLevel),
            connectionManagerName);
    }

    public static string Scope(string packageKey, string projectScope, bool isProjectLevel)
    {
        return isProjectLevel ? projectScope : PackageScopePath(packageKey);
    }

    public static string PackageScopePath(string packageKey)
    {
        // Backslashes become forward slashes before the extension is dropped, so "Dir\Load.dtsx"
        // gives "Dir/Load".
        return Path.ChangeExtension(packageKey.Replace('\\', '/'), null);
    }
}
