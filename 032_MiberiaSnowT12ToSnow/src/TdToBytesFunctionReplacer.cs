/*
 * Rewrites TO_BYTES calls whose last argument is the literal 'Base10' (any letter case) into a
 * call of PUBLIC.TO_BYTES_HEX_UDF that receives only the first argument. When the context has a
 * UDF manager, the UDF is also registered with it. Any other call shape is returned unchanged,
 * gets a not-supported issue placed before its statement, and has the original node's migration
 * status set to pending.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext>;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps Teradata TO_BYTES(&lt;x&gt;, 'Base10') calls to a Snowflake UDF.
/// Other TO_BYTES calls are left as they are and flagged as not supported.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToBytesFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// The quotes are part of the constant because it is compared with the literal's raw text,
    /// quotes included.
    /// </summary>
    private const string Base10Const = "'Base10'";
    private const string Int2HexUdf = "TO_BYTES_HEX_UDF";
    private const string PublicInt2HexUdf = "PUBLIC.TO_BYTES_HEX_UDF";

    public override PriorityLevel SCPriority => PriorityLevel.PriorityMediumHigh;

    protected override object SelectionKey => Utilities.TdFunctionsConstants.ToBytes;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // Convert:   TO_BYTES(<x>, 'Base10')
        // Snowflake: PUBLIC.TO_BYTES_HEX_UDF(<x>)

        var toBytesArgs = node.ArgumentList.Arguments;
        // A format given as a column or expression fails this pattern and goes to the
        // not-supported branch.
        if (toBytesArgs.Last is SqlArgument { Expr: SqlLiteralExpr { Literal: { } formatArg } }
            && string.Equals(formatArg.Text, Base10Const, StringComparison.OrdinalIgnoreCase))
        {
            var firstArg = toBytesArgs.First;
            // With no UDF manager, registration is skipped but the call is still rewritten.
            ctx.UdfManager?.AddUDF(Int2HexUdf, ctx);

            // Every argument after the first is dropped, so TO_BYTES(x, 'base10') becomes
            // PUBLIC.TO_BYTES_HEX_UDF(x).
            return node.Copy(
                CommonUtils.EmitSqlExprName(CommonUtils.EmitSqlName(PublicInt2HexUdf).GetName(NameFormat.Upper)),
                Sql.ArgumentList(new List<SqlArgumentBase> { firstArg }));
        }
        else
        {
            ctx.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.SEWFunctionNotSupported,
                CommentPos.BeforeStmt,
                [node.GetFunctionName(NameFormat.ThreePartsWithoutBrackets)]);

            // The status is recorded on the context's original node, not on the node being
            // returned.
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            return node;
        }
    }
}
