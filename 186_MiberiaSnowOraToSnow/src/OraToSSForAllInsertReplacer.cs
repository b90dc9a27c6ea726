/*
 * Places, ahead of the DML statement that starts a FORALL pattern, a statement that turns the
 * loop's cursor query into a temporary table, and keeps the original statement after it.
 * CustomIsApplicable reads the pattern attached to the statement and stores it in the shared
 * context, where the other FORALL replacers check it. NewNodes uses that pattern and then sets the
 * context back to null, so later statements are not treated as part of this loop.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using System.ComponentModel.Composition;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllInsertReplacer : OraToSSMultiReplaceAstDelegate<OraStat, OraStat, OraForAllToSnowContext>
{
    private readonly IOraCursorUsagesUtils OraCursorUsagesUtils;
    private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;
    public override PriorityLevel SCPriority { get; } = PriorityLevel.Medium;

    [ImportingConstructor]
    public OraToSSForAllInsertReplacer(
        [Import(AllowDefault = true)] IOraCursorUsagesUtils oraCursorUsagesUtils,
        [Import(AllowDefault = true)] IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper)
    {
        OraCursorUsagesUtils = oraCursorUsagesUtils;
        OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
    }

    protected override bool CustomIsApplicable(OraStat node, OraForAllToSnowContext context)
    {
        var pattern = OraDecorations.GetForAllPattern(node, context.ItemInstance);

        // Set the pattern in the context
        context.ForAllPattern = pattern;

        // Then use it
        if (context.ForAllPattern == null)
        {
            return false;
        }

        // Applies only to the first statement in the loop, when that statement is the pattern's
        // DML and the cursor query is an expression or a name; the pattern stays in the context
        // even when this returns false.
        return context.ForAllPattern is { IsFirstInLoop: true, ForAllTransformation: ForAllTransformation.Pattern }
            && node.Stat == context.ForAllPattern?.Dml
            && context.ForAllPattern?.CursorQuery is SqlExpr or ISqlName;
    }

    protected override OraStat[] NewNodes(OraStat node, OraForAllToSnowContext ctx)
    {
        var forAllPattern = ctx.ForAllPattern!;
        var query = forAllPattern.CursorQuery;
        OraStat result1;
        // A named cursor query becomes EXECUTE IMMEDIATE of a concatenation. For a name C it is
        // the literal 'CREATE OR REPLACE TEMPORARY TABLE C AS ' followed by the host parameter C.
        if (query is ISqlName cursorQueryNameIdent)
        {
            var cursorQueryName = cursorQueryNameIdent.GetName();
            result1 = Ora.Stat(
                Sql.Execute(
                    Sql.ExecuteImmediate(),
                    Sql.ExecuteBodyExpr(
                        Sql.Concatenation(
                            Sql.LiteralExpr(Sql.Literal("CREATE OR REPLACE TEMPORARY TABLE " + cursorQueryName + " AS ")),
                            Sql.HostParameterName(
                                Sql.SingleNameExpr(cursorQueryName)))
                    )),
                true);

            // Both warning helpers are optional imports, so each is applied only when present, and
            // the statement is kept unchanged otherwise.
            result1 = OraCursorUsagesUtils?.AddWarning(result1, ctx) ?? result1;

            OraDynamicSqlUsagesHelper?.AddWarning(forAllPattern.OpenForStatement, result1, ctx);
        }
        else
        {
            var cursorQueryExpr = (SqlExpr)query;
            // For a dynamic SQL block with at least one branch, the first branch is pretty-printed
            // and reassembled to recover its original argument expression. If that throws
            // NullReferenceException, the block expression is used as it is.
            if (cursorQueryExpr is SqlDynamicSqlBlockExpr sqlDynamicBlock &&
                sqlDynamicBlock.Branches is { Count: > 0 } &&
                sqlDynamicBlock.Branches[0] is var blockNode)
            {
                try
                {
                    cursorQueryExpr = DynamicSqlBlockAssembler
                        .From(CommonUtils.PrettyPrint(blockNode, ctx.CurrentFileLocator, true, false, ctx.ItemInstance), null, null)
                        .ComputeOriginalArg();
                }
                catch (NullReferenceException)
                {
                    // ignored
                }
            }

            // The table name is the cursor name plus a _TEMP_TABLE suffix, so a cursor C1 yields
            // C1_TEMP_TABLE.
            var processResultTableName = forAllPattern.CursorName + "_TEMP_TABLE";
            var processResulStatement =
                Sql.Execute(
                    Sql.ExecuteImmediate(),
                    Sql.ExecuteBodyExpr(
                        Sql.Concatenation(
                            Sql.LiteralExpr(Sql.Literal("CREATE OR REPLACE TEMPORARY TABLE " + processResultTableName + " AS ")),
                            cursorQueryExpr)));

            result1 = Ora.Stat(processResulStatement, true);
        }

        ctx.ForAllPattern = null;
        // The CREATE statement comes first and the original statement follows, so the temporary
        // table exists before the DML runs.
        return [result1, node];
    }
}
