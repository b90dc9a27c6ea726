/*
 * Rewrites CAST expressions so a BIT target becomes NUMBER. A system-databases helper can also
 * claim other casts in IsApplicable and supply a folded expression in NewNode. NewNode tries that
 * fold first, so even a matched BIT cast comes back as the folded expression when the helper
 * returns one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using AnsiToSnow = Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary>
    /// Replaces casts to BIT with casts to NUMBER.
    /// </summary>
    public class TSqlCastSpecificationBitReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext>
    {
        private const string BitKetword = "BIT";

        /// <summary>Load-time replacement priority.</summary>
        public override PriorityLevel SCPriority => PriorityLevel.LOAD;

        protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context)
        {
            // Matches only a simple data type whose alias keyword text is BIT, compared
            // case-insensitively, so bit and Bit match too.
            if (node.Target is SqlCastTargetType target
                && target.TypeTarget is SqlSimpleDataType dataType
                && dataType.TypeAlias is SqlTypeAliasKeyword typeAliasKeyword
                && typeAliasKeyword.Text.Equals(BitKetword, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // A cast that is not to BIT applies only when the helper accepts it; NewNode then
            // still builds a NUMBER cast if no fold comes back.
            return SystemTables.TSqlSystemDatabasesUnusedFlagColumn.ShouldFoldBitCast(node, context);
        }

        protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx)
        {
            if (SystemTables.TSqlSystemDatabasesUnusedFlagColumn.TryFoldBitCast(node, ctx, out SqlExpr folded)
                && folded is not null)
            {
                return folded;
            }

            // Without a non-null fold, the original operand is recast, so CAST(x AS BIT) becomes
            // CAST(x AS NUMBER).
            var numberType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER));
            return Sql.CastSpecification(node.CastOperand, Sql.CastTargetType(numberType));
        }
    }
}
