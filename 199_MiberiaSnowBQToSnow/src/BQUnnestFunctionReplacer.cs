/*
 * Rewrites an unnest table factor into TABLE(FLATTEN(INPUT => array)) and gives it the unnest
 * alias as its correlation name. Factors inside an array pattern are kept as they are. An unnest
 * of an array of structs that the decorations mark invalid is also kept, but gains an issue. A
 * six-name column list is added only when the alias is not already a select column name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.Decorations;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQUnnestFunctionReplacer : SingleReplaceAstDelegate<SqlCollectionDerivedTableFactor, SqlTableFactor, BQToSnowContext>
    {
        private const string Input = "INPUT";
        private const string Offset = "OFFSET";

        protected override SqlTableFactor NewNode(SqlCollectionDerivedTableFactor node, BQToSnowContext ctx)
        {
            // Left untouched here, with no issue added.
            if (ctx.IsInsideArrayPattern)
            {
                return node;
            }

            if (BQDecorations.IsInvalidUnnestOfArrayOfStructs(node, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ArrayOfStructsRequiresExplode);
                return node;
            }

            // Only the first unnest argument becomes the FLATTEN input; any further arguments are
            // dropped.
            SqlExpr arrayExpr = node.UnnestFunction.ArgList.Arguments.First.GetExpr();
            string tableAlias = BQDecorations.GetUnnestTableAlias(node, ctx.ItemInstance);

            SqlArgumentList argList = Sql.ArgumentList([
                Sql.Argument(CreateFlatten(arrayExpr)),
            ]);

            List<ISqlTableFactorOption> options =
            [
                Sql.AsCorrelationName(true, Sql.SimpleName(tableAlias)!),
            ];

            // When the alias already names a select column, no column list is added, so FLATTEN's
            // own column names stay in effect.
            if (!ctx.SelectColumnNames.Contains(tableAlias))
            {
                string? offsetColumnAlias = GetOffsetColumnAlias(node.GetOption<BQWithOffset>());
                options.Add(GetFlattenColumns(tableAlias, offsetColumnAlias));
            }

            return Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE")!, argList, options);
        }

        /// <summary>
        /// Names are applied by position: SEQ, KEY, PATH, then the offset alias or INDEX, then the
        /// table alias in the fifth slot, then THIS.
        /// </summary>
        private static SqlColumnNameList GetFlattenColumns(string tableAlias, string? offset)
        {
            List<SqlName> columnNames =
            [
                Sql.SimpleName("SEQ")!,
                Sql.SimpleName("KEY")!,
                Sql.SimpleName("PATH")!,
                Sql.SimpleName(offset ?? "INDEX")!,
                Sql.SimpleName(tableAlias)!,
                Sql.SimpleName("THIS")!,
            ];

            return Sql.ColumnNameList(columnNames);
        }

        /// <summary>
        /// With no WITH OFFSET this returns null and INDEX is used; a bare WITH OFFSET gives
        /// OFFSET, and WITH OFFSET AS pos gives pos.
        /// </summary>
        private static string? GetOffsetColumnAlias(BQWithOffset? withOffset)
        {
            if (withOffset == null)
            {
                return null;
            }

            if (!withOffset.Aas.HasValue)
            {
                return Offset;
            }

            // The chained `!` assume that an AS clause always carries a correlation name.
            return withOffset.Aas!.Value!.CorrelationName!.Value!.GetName(NameFormat.Simple);
        }

        /// <summary>
        /// The array is passed as the named argument INPUT rather than positionally.
        /// </summary>
        private SqlFunctionExpr CreateFlatten(SqlExpr arrayExpr)
        {
            List<SqlArgumentBase> argList =
            [
                Sql.NamedArgument(Sql.SimpleName(Input)!, arrayExpr),
            ];

            return Sql.FunctionExpr(Sql.SingleNameExpr("FLATTEN"), Sql.ArgumentList(argList));
        }
    }
}
