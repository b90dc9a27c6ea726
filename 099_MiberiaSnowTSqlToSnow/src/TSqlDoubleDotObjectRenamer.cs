/*
 * Renames the last part of a T-SQL double-dot identifier, and only when the context's source
 * language is Transact or AzureSynapse. It accepts the identifier itself or a referenced name
 * wrapping it, and proceeds only when the identifier's left part is absent. The target name for
 * the right part comes from RenamingUtils. Any failed step returns the original node unchanged. A
 * successful result keeps the wrapper: a referenced name stays a referenced name.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlDoubleDotObjectRenamer
{
    public static SqlName ApplyRenaming(SqlName node, ToSnowContext context)
    {
        NameRenamingReplacerStruct change = default;

        if (!IsRenamingWiredForSourceLanguage(context))
        {
            return node;
        }

        var doubleDot = UnwrapDoubleDot(node);
        if (doubleDot is not { Left.HasValue: false })
        {
            return node;
        }

        if (!RenamingUtils.GetTargetName(doubleDot.Right.GetName(NameFormat.ExactOuter), context, out change))
        {
            return node;
        }

        // Only a simple name can replace the right part, so a multi-part emitted name leaves the
        // node untouched.
        if (CommonUtils.EmitSqlName(change.NewName) is not SqlSimpleName newTerminalName)
        {
            return node;
        }

        var newDoubleDot = doubleDot.Copy(right: newTerminalName);

        return node is SqlReferencedName referencedName
            ? referencedName.Copy(name: newDoubleDot)
            : newDoubleDot;
    }

    private static TSqlDoubleDotIdentifier? UnwrapDoubleDot(SqlName node)
    {
        return node switch
        {
            SqlReferencedName r => r.Name as TSqlDoubleDotIdentifier,
            TSqlDoubleDotIdentifier d => d,
            _ => null
        };
    }

    /// <summary>
    /// The comparison ignores case, so "transact" or "AZURESYNAPSE" also match.
    /// </summary>
    private static bool IsRenamingWiredForSourceLanguage(ToSnowContext context)
        => string.Equals(context.SourceLanguage, "Transact", System.StringComparison.OrdinalIgnoreCase)
           || string.Equals(context.SourceLanguage, "AzureSynapse", System.StringComparison.OrdinalIgnoreCase);
}
