/*
 * Handles an EXECUTE that carries a dynamic cursor declaration, but only inside procedural objects
 * when migrating to Snowflake Scripting. NewNodes reads that decoration from ctx.OriginalNode,
 * while it takes the query expression from the body of the node being replaced. It derives the
 * text variable name from the declared name. It then returns the assignment first and the guarded
 * EXPLAIN second, so the IF sees the assigned text.
 */
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Handles the EXECUTE that belongs to a dynamic cursor declaration.
///
/// Replaces the statement with:
///   text := <query text>;
///   IF (text IS NOT NULL) THEN
///       EXECUTE IMMEDIATE 'EXPLAIN ' || text;
///   END IF;
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSDynamicCursorExecuteHandler : TSqlStatHandler
{
    /// <summary>
    /// The trailing space separates EXPLAIN from the query text after concatenation.
    /// </summary>
    private const string ExplainPrefix = "EXPLAIN ";

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript
            && context.IsInsideProceduralObject
            && node.Stat is SqlExecute execute
            && TSqlDecorations.GetDynamicCursorDeclaration(execute, context.ItemInstance) is not null;
    }

    protected override SqlStat[]? NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is not TSqlStat originalStat ||
            originalStat.Stat is not SqlExecute originalExecute)
        {
            // Returns null instead of replacement nodes when the original node is not an EXECUTE
            // statement.
            return null;
        }

        string? lhs = TSqlDecorations.GetDynamicCursorDeclaration(originalExecute, ctx.ItemInstance);
        // Null also covers a missing decoration and an EXECUTE whose body is not a non-null
        // expression.
        if (lhs is null ||
            node.Stat is not SqlExecute execute ||
            execute.ExecuteBody is not SqlExecuteBodyExpr sourceBody ||
            sourceBody.Expr is null)
        {
            return null;
        }

        string textVariable = TSqlDynamicCursorDeclarationRecognizer.GetTextVariableName(lhs);
        SqlExpr textReference = TSqlDynamicCursorText.Reference(textVariable);

        var textAssignment = Sf.Stat(Sf.AssignStat(Sql.SimpleName(textVariable), sourceBody.Expr));

        var explainStatement = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(Sql.Concatenation(
                Sql.LiteralExpr(ExplainPrefix),
                textReference)));

        // Guards the EXPLAIN, since 'EXPLAIN ' || NULL would be NULL and give EXECUTE IMMEDIATE no
        // text.
        var textIsNotNull = Sql.NullPredicate(textReference, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));

        var explainWhenText = TSql.Stat(
            Sf.IfStatement(
                textIsNotNull,
                Sequence.Create<ISqlStatement>(TSql.Stat(explainStatement, true)),
                null,
                null),
            true);

        return [textAssignment, explainWhenText];
    }
}
