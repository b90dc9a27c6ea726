/*
 * Turns each FILEPROPERTY call into a NULL literal, dropping all of its arguments. It also
 * attaches warning WarningIssues348 to that literal.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces FILEPROPERTY function with NULL
/// </summary>
[Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
public sealed class TSqlFilePropertyFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => "FILEPROPERTY";

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var literalNull = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

        // The warning goes on the new literal, because the original call no longer exists in the
        // rewritten tree.
        EwiProcessor.AddEwiDecoration(literalNull, ctx, IssueName.WarningIssues348);

        return literalNull;
    }
}
