/*
 * For each UNNEST derived table, adds its value-column alias to the current select body's
 * unnest-name set. When WITH OFFSET is present, it also maps the offset alias to that value alias.
 * Unnests over arrays of structs are only decorated as invalid and record nothing. The code peeks
 * at stacks pushed by BQSelectBodyPreProcess.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQUnnestNamePreprocess : BaseSearchAstDelegate<SqlCollectionDerivedTableFactor, BQToSnowPreProcessContext>
    {
        private const string DefaultOffsetColumnAlias = "OFFSET";
        /// <summary>
        /// Format for generated value aliases: counter 0 yields F0_, then F1_, and so on.
        /// </summary>
        private const string DefaultValueColumnAlias = "F{0}_";
        protected override void EnterNodeLogic(SqlCollectionDerivedTableFactor node, BQToSnowPreProcessContext ctx)
        {
            // Only the first UNNEST argument is used to determine the element type.
            var expr = node.UnnestFunction.ArgList.Arguments.First.GetExpr();
            var type = BQTypeSolver.Instance.GetType(expr, (key) => ctx.SymbolResolver.GetSymbol(key)) as SqlArraySymbolType;
            if (type is not null && type.ContentType?.Value == SqlType.Struct)
            {
                BQDecorations.SetInvalidUnnestOfArrayOfStructs(node, ctx.ItemInstance);
                return;
            }
            
            var valueColumnAlias = GetValueColumnAlias(node, ctx);
            var offsetColumnAlias = GetOffsetColumnAlias(node.GetOption<Miberia.BQ.Sql.Ast.BQWithOffset>());

            ctx.UnnestTableNames.Peek().Add(valueColumnAlias);
            if (!string.IsNullOrEmpty(offsetColumnAlias))
            {
                // For example, UNNEST(arr) AS x WITH OFFSET maps OFFSET to x. A repeated offset
                // alias overwrites the earlier entry.
                ctx.OffsetColumnsInformation.Peek()[offsetColumnAlias] = valueColumnAlias;
            }
        }

        private string GetValueColumnAlias(SqlCollectionDerivedTableFactor node, BQToSnowPreProcessContext context)
        {

            var alias = node.GetTableAlias()?.GetName(NameFormat.Normalized);

            if (string.IsNullOrEmpty(alias))
            {
                // Post-increment uses the current value and then bumps it, so two unaliased
                // unnests in one select body get F0_ and F1_.
                alias = string.Format(DefaultValueColumnAlias, context.UnnestDefaultValueColumnCounter++);
            }

            BQDecorations.SetUnnestTableAlias(node, context.ItemInstance, alias);

            return alias;
        }

        private string GetOffsetColumnAlias(Miberia.BQ.Sql.Ast.BQWithOffset withOffset)
        {
            if (withOffset is null)
            {
                return string.Empty;
            }

            return withOffset.Aas.HasValue
                ? withOffset.Aas.Value.CorrelationName.Value.GetName(NameFormat.Normalized)
                : DefaultOffsetColumnAlias;
        }
    }
}
