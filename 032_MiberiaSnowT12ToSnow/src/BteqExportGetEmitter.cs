using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using ScriptStat = SnowFlake.Common.Script.Ast.IScriptStat;
using ScriptTopLevelElement = SnowFlake.Common.Script.Ast.IScriptTopLevelElement;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Builds the Snowflake <c>GET</c> statement that copies an exported
/// file from the stage to the directory of the user-supplied
/// <c>.EXPORT</c> path.
/// </summary>
/// <remarks>
/// Snowflake's <c>GET</c> requires a directory target rather than a
/// file path, so this emitter derives the containing directory from
/// <see cref="BteqExportInfo.PathInfo"/>' local file path. The emitted
/// statement is commented out with an EWI.
/// </remarks>
internal static class BteqExportGetEmitter
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly SfsEmit Sfs = SfsEmit.Instance;

    private const string FileUriPrefix = "file://";
    private const string CurrentDirectory = ".";
    private const string GetCommandToken = "GET";
    private const char PathSeparator = '/';

    public static ScriptStat BuildGetStatement(
        BteqExportInfo exportInfo,
        T12ScriptsToSnowTransformerContext ctx)
    {
        ArgumentNullException.ThrowIfNull(exportInfo);
        ArgumentNullException.ThrowIfNull(ctx);

        // The stage path must match the COPY INTO target built in BteqExportCopyIntoBuilder, or
        // the GET fetches a file that was never written.
        var stageTarget = Sf.AtName(Sql.Ident($"@{BteqExportCopyIntoBuilder.ExportStageName}/{exportInfo.SnowflakeFileName}"));
        // A trailing separator is appended so the destination reads as a directory;
        // ResolveLocalDirectory returns it without one. The file-URI node prints file://<dir>/ as one token (Sf.File spaces its parts).
        var fileTarget = Sf.FileUri(Sql.Ident($"{FileUriPrefix}{ResolveLocalDirectory(exportInfo.PathInfo)}{PathSeparator}"));
        SqlCompound getStatement = Sf.Get(
            stageTarget,
            fileTarget,
            stagePath: null,
            options: null);

        // The GET is wrapped in a comment with an EWI, so it appears in the output but does not
        // run.
        getStatement = NodeCommentsUtils.CommentOutSqlNodeWithEwi(
            getStatement,
            exportInfo.Export,
            ctx,
            IssueName.BTEQUnsupportedExport,
            GetCommandToken);

        return Sfs.StatWithTermination((SfGet)getStatement, true);
    }

    /// <summary>
    /// Reads the local filesystem target of the <c>.EXPORT</c> directive
    /// and returns its containing directory, without a trailing slash.
    /// Snowflake <c>GET</c> requires the destination to be a directory,
    /// not the per-export file name the directive carries.
    /// </summary>
    private static string ResolveLocalDirectory(TdsPathInformation pathInfo)
    {
        // Only SfFile, SfFileUri and SfFileLiteral paths are read; any other shape, or a null pathInfo, falls
        // back to the current directory.
        var local = pathInfo?.PutPathExpression switch
        {
            SfFile sfFile => sfFile.FilePath?.Text,
            SfFileUri fileUri => StripFileUriPrefix(fileUri.Uri?.Text),
            SfFileLiteral fileLiteral => StripFileUriPrefix(fileLiteral.LiteralFilePath?.Text?.Trim('\'')),
            _ => null,
        };

        return ExtractDirectory(local);
    }

    /// <summary>
    /// Removes the <c>file://</c> scheme prefix from the <c>.EXPORT</c>
    /// path when present.
    /// </summary>
    private static string StripFileUriPrefix(string? localFilePath)
    {
        if (localFilePath is null || !localFilePath.StartsWith(FileUriPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return localFilePath!;
        }

        return localFilePath[FileUriPrefix.Length..];
    }

    /// <summary>
    /// Returns the directory portion of a local path, or <c>.</c> when
    /// the path carries no directory component.
    /// </summary>
    private static string ExtractDirectory(string? localFilePath)
    {
        if (string.IsNullOrEmpty(localFilePath))
        {
            return CurrentDirectory;
        }

        var lastSeparator = localFilePath.LastIndexOf(PathSeparator);
        // Only '/' is treated as a separator. A separator at index 0, as in "/out.csv", yields "."
        // rather than the root, and "dir/sub/out.csv" yields "dir/sub".
        return lastSeparator > 0
            ? localFilePath[..lastSeparator]
            : CurrentDirectory;
    }
}
