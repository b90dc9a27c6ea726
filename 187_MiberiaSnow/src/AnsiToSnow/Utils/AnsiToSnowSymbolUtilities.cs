using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.Utils
{
    public static class AnsiToSnowSymbolUtilities
    {
        /// <summary>
        /// Determines whether the node is a reference to an interval column
        /// </summary>
        public static bool IsRefToIntervalColumn(this SqlExpr node, ToSnowContext context)
        {
            // Both checks must pass. The node must sit in a selected column, and its symbol must
            // resolve to an interval type. Non-name expressions give a null symbol and so false.
            return IsParentColumnOrExprAlias(context) && GetColumnSymbol(context, node)?.Type is SqlIntervalSymbolType;
        }

        /// <summary>
        /// Determines whether the context parent, or the parent of an alias is in a selected column
        /// </summary>
        public static bool IsParentColumnOrExprAlias(this ToSnowContext context, bool isCastExpressionInterval = false)
        {
            var containsParentAColumnSelect = IsParentAColumnSelect(context.Parent);

            if (containsParentAColumnSelect) return true;

            var parents = context.GetParents();
            if (context.Parent is SqlExprAlias)
            {
                // For an alias, the node two levels up is checked, at parents[1]. The count must
                // be above 2 for this check to run, so a chain of two or fewer parents gives
                // false.
                containsParentAColumnSelect = parents.Count > 2 && IsParentAColumnSelect(parents[1]);
            }
            else if (context.Parent is SqlCalculationOperation && isCastExpressionInterval)
            {
                // Inside arithmetic, only an interval cast looks through all ancestors for a
                // select column or CASE branch. Other arithmetic returns false here.
                containsParentAColumnSelect = parents.Any(context, (p, parent) => IsParentAColumnSelect(parent));
            }

            return containsParentAColumnSelect;
        }

        /// <summary>
        /// Determines whether the parent is a statement in which a column is selected, or is contained in a case expression
        /// </summary>
        public static bool IsParentAColumnSelect(ICompound parent)
        {
            return parent is SqlSelectBody or SqlCaseWhen or SqlCaseElse;
        }

        /// <summary>
        /// Gets the column symbol for the specified expression, or null when the expression is not a name
        /// </summary>
        public static IColumnSymbol GetColumnSymbol(ToSnowContext context, SqlExpr expression)
        {
            if (expression is not SqlExprName columnName)
            {
                return null;
            }

            // The key uses the AtomTeradata name format. Names written in another format may not
            // find their symbol.
            var key = SqlSymbolKeyFactory.Instance.CreateKey(columnName.GetName(NameFormat.Simple));
            // The result is null when the symbol is missing or is not a column.
            return context.SymbolResolver.GetSymbol(key) as IColumnSymbol;
        }
    }
}
