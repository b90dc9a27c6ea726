/*
 * Rewrites TRUNC calls by wrapping the first argument in a cast to TIMESTAMP and keeping the rest,
 * and records the call as transformed for assessment. It is exported under three conversion names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Hive TRUNC(value, format) -> Snowflake TRUNC(CAST(value AS TIMESTAMP), format)
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvTruncFunctionReplacer : 
        SingleReplaceAstDelegate<
            SqlFunctionExpr, 
            SqlExpr, 
            HvToSnowContext
        >
    {
        protected override object SelectionKey => "TRUNC";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            // The status is recorded on the node from the source tree rather than on the copy
            // being built here.
            AssessmentDecorations.SetMigrationStatus(
                (ISqlCompound)ctx.OriginalNode,
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation
            );
            // Get first argument (value)
            var valueArg = FunctionArgumentUtils.GetArgumentAt(node, 0);

            // Cast to TIMESTAMP: CAST(value AS TIMESTAMP)
            var castedValue = Sql.Argument(
                Sql.ExplicitCast(
                    expr: (SqlExpr)valueArg,
                    dataType: Sql.SimpleDataType(
                        typeAlias: Sql.TypeAliasKeyword(
                            kind: SqlTypeAlias.Timestamp
                        )
                    )
                )
            );

            // Build new argument list: TRUNC(CAST(value AS TIMESTAMP), format)
            var arguments = Enumerable.Concat<SqlArgumentBase>(
                new[] { castedValue },
                node.ArgumentList.Arguments.Skip(1)
            ).ToList();

            // Only the first argument is replaced, and Skip(1) keeps the format and anything after
            // it in order. For example, TRUNC(d, 'MM') becomes TRUNC(CAST(d AS TIMESTAMP), 'MM').
            // The name argument is null, which leaves the function name as it was.
            return node.Copy(
                name: null,
                argumentList: Sql.ArgumentList(arguments),
                trackerTokenSource: ctx
            );
        }
    }
}
