using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Drops a BTEQ OS rm that exists only to clear the target of the EXPORT FILE
/// that immediately follows it. The exporter already overwrites its target,
/// so the statement is converted away.
/// </summary>
internal static class BteqOsRmCleanupMarker
{
    /// <summary>
    /// Pairs each statement only with its immediate successor; an rm with anything between it and
    /// the export is kept.
    /// </summary>
    public static void Mark(IEnumerable<ITdsScriptStatement> statementWrappers, T12ScriptsToSnowTransformerContext ctx)
    {
        var wrappers = statementWrappers.ToList();
        for (var i = 0; i < wrappers.Count - 1; i++)
        {
            var os = AsTdsOs(wrappers[i]);
            var export = AsTdsExportFile(wrappers[i + 1]);
            if (os is not null
                && export is not null
                && TryExtractRmPath(os, out var rmPath)
                && CanNameExportTarget(rmPath, export.File.Filename.FullOriginalPath))
            {
                TdDecorations.MarkConsumedByPreExportCleanupPattern(os, ctx.ItemInstance);
            }
        }
    }

    private static bool CanNameExportTarget(string rmPath, string exportPath)
    {
        // Only the exact spelling, case included, names the export target: "/tmp/Out.txt" is
        // another file than "/tmp/out.txt", and a bare "out.txt" is resolved by the shell against
        // the batch working directory, not against the export file's directory.
        return string.Equals(rmPath, exportPath, StringComparison.Ordinal);
    }

    /// <summary>
    /// Accepts the statement both wrapped and bare.
    /// </summary>
    private static TdsOs? AsTdsOs(ITdsScriptStatement stat)
    {
        return stat switch
        {
            TdsStatementSColon { Statement: TdsOs os } => os,
            TdsOs os => os,
            _ => null,
        };
    }

    private static TdsExportFile? AsTdsExportFile(ITdsScriptStatement stat)
    {
        return stat switch
        {
            TdsStatementSColon { Statement: TdsExportFile export } => export,
            TdsExportFile export => export,
            _ => null,
        };
    }

    /// <summary>
    /// Accepts exactly rm, with optional -f, and one plain path.
    /// </summary>
    private static bool TryExtractRmPath(TdsOs osNode, out string path)
    {
        path = string.Empty;
        // Read the raw fragment text of the command.
        var text = osNode.Os.Text ?? string.Empty;
        // Drops one trailing semicolon so it does not stick to the path.
        if (text.EndsWith(";", StringComparison.Ordinal))
        {
            text = text[..^1];
        }

        // Splitting on single spaces only: tabs, quotes, globs or extra flags become part of a
        // word or change the count and cause a rejection.
        var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 3
            || !string.Equals(words[0], "OS", StringComparison.OrdinalIgnoreCase)
            || !string.Equals(words[1], "rm", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var operand = string.Equals(words[2], "-f", StringComparison.OrdinalIgnoreCase) ? 3 : 2;
        // Exactly one operand must follow: "OS rm -f a b" or "OS rm" alone are rejected.
        if (words.Length != operand + 1)
        {
            return false;
        }

        path = words[operand];
        return true;
    }
}
