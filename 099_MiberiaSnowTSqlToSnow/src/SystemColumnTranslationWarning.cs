/*
 * Attaches issue decorations through IEwiProcessor to system-column references that the
 * translation either cannot reproduce or replaces with a text-typed column. Decline marks and
 * hands back the original node. DiscloseSubstitution asks SystemColumnTextSubstitutionScope which
 * issue applies and decorates the mapped expression only when one does.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Adds issue markers to mapped system-column references.
/// </summary>
public static class SystemColumnTranslationWarning
{
    /// <summary>
    /// Marks a mapped column that cannot be reproduced faithfully and returns the
    /// node unchanged.
    /// </summary>
    public static SqlExpr Decline(
        SqlExpr node,
        TSqlToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        string columnName,
        string sourceObjectName
    )
    {
        ewiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.NorveVexFunctionMissing,
            CommentPos.AsIs,
            columnName,
            sourceObjectName
        );
        return node;
    }

    public static void DiscloseSubstitution(
        SqlExpr mapped,
        TSqlToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        string sourceObjectKey,
        string columnName,
        string ownerName
    )
    {
        // Only REQUEST_ID and SQL_HANDLE yield an issue, so other columns, UID included, return
        // here undecorated.
        if (!SystemColumnTextSubstitutionScope.TryGetSubstitutionIssue(
                sourceObjectKey,
                columnName,
                out var issue
            ))
        {
            return;
        }

        // The reported object falls back from ownerName to sourceObjectKey and then to an empty
        // string.
        var objectName = ownerName;
        if (string.IsNullOrEmpty(objectName))
        {
            objectName = sourceObjectKey ?? string.Empty;
        }

        ewiProcessor.AddEwiDecoration(
            mapped,
            ctx,
            issue,
            CommentPos.AsIs,
            columnName,
            objectName
        );
    }
}
